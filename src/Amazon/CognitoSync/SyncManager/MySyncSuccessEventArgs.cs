using System;

namespace Amazon.CognitoSync.SyncManager
{
    public class MySyncSuccessEventArgs : EventArgs
    {
        internal MySyncSuccessEventArgs(System.Collections.Generic.List<Record> updatedRecords)
        {
            // Stores the passed list reference, not a copy; null is kept as is.
            this.UpdatedRecords = updatedRecords;
        }

        public System.Collections.Generic.List<Record> UpdatedRecords
        {
            get;
            private set;
        }
    }
}
