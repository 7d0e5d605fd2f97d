// Stand-in for the Facebook SDK and its servers (a social sign-in service, not rebuilt): app requests
// between friends kept in memory. The example and tests put friends' requests in Received.
using System;
using System.Collections.Generic;

namespace Facebook
{
    public class AppRequest
    {
        public string Id;
        public string FromId;
        public string FromName;
        public string ToId;
        public string Data;
    }

    public static class FB
    {
        /// <summary>Requests that friends sent to this player.</summary>
        public static readonly List<AppRequest> Received = new List<AppRequest>();

        /// <summary>Requests that this player sent to friends.</summary>
        public static readonly List<AppRequest> Sent = new List<AppRequest>();

        public static void GetAppRequests(Action<List<AppRequest>> callback)
        {
            callback(new List<AppRequest>(Received));
        }

        public static void AppRequest(string data, string[] to, Action<bool> callback)
        {
            foreach (string friendId in to)
            {
                Sent.Add(new AppRequest { Id = Guid.NewGuid().ToString(), ToId = friendId, Data = data });
            }
            callback(true);
        }

        public static void DeleteAppRequest(string id)
        {
            Received.RemoveAll(r => r.Id == id);
        }
    }
}
