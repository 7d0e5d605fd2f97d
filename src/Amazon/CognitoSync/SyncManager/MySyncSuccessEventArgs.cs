/*
 * Event data carrying the records changed by a successful sync; only code in the same assembly can
 * construct it.
 */
using System;
using System.Collections.Generic;

namespace Amazon.CognitoSync.SyncManager
{
    public class MySyncSuccessEventArgs : EventArgs
    {
        internal MySyncSuccessEventArgs(List<Record> updatedRecords)
        {
            this.UpdatedRecords = updatedRecords;
        }

        public List<Record> UpdatedRecords
        {
            get;
            // Set once by the constructor, though the list itself can still be changed.
            private set;
        }
    }
}
