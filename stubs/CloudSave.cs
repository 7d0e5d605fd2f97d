// Stand-ins for Amazon.CognitoSync.SyncManager.Record (its package is not served) and for the game's
// cloud-save server: records kept in memory per player; a sync returns those changed since that
// player's last sync. The example and tests put records there as another device would.
using System.Collections.Generic;
using System.Linq;
using Amazon.CognitoSync.SyncManager;

namespace Amazon.CognitoSync.SyncManager
{
    public class Record
    {
        public Record(string key, string value, long syncCount)
        {
            this.Key = key;
            this.Value = value;
            this.SyncCount = syncCount;
        }

        public string Key { get; private set; }

        public string Value { get; private set; }

        public long SyncCount { get; private set; }
    }
}

public static class CloudSaveServer
{
    private static readonly Dictionary<string, List<Record>> records = new Dictionary<string, List<Record>>();
    private static readonly Dictionary<string, long> lastSync = new Dictionary<string, long>();
    private static long syncCount;

    public static void Put(string playerId, string key, string value)
    {
        if (!records.ContainsKey(playerId))
        {
            records[playerId] = new List<Record>();
        }
        records[playerId].RemoveAll(r => r.Key == key);
        records[playerId].Add(new Record(key, value, ++syncCount));
    }

    public static List<Record> Sync(string playerId)
    {
        long since;
        lastSync.TryGetValue(playerId, out since);
        lastSync[playerId] = syncCount;
        List<Record> playerRecords;
        records.TryGetValue(playerId, out playerRecords);
        return (playerRecords ?? new List<Record>()).Where(r => r.SyncCount > since).ToList();
    }
}
