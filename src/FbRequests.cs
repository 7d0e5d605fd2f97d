/*
 * Keeps the player's inbox of friends' fuel requests in step with the Facebook app requests.
 * LoadInbox marks loading, fetches the requests, replaces the whole inbox with them and then
 * raises InboxChanged. Removing an item also deletes the request on Facebook and raises
 * InboxChanged with no new items. Subscribers learn whether the inbox has any items and whether
 * any request id is new since the last load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;

/// <summary>
/// Fuel requests between Facebook friends. The inbox holds the requests sent to the player.
/// </summary>
public class FbRequests
{
    public delegate void InboxChangedDelegate(bool hasInboxItems, bool hasNewItems);

    public event InboxChangedDelegate InboxChanged;

    public event Action<bool> InboxLoadingStateChanged;

    private List<InboxItem> inbox = new List<InboxItem>();

    public IEnumerable<InboxItem> Inbox
    {
        get { return this.inbox; }
    }

    public bool IsLoadingInbox { get; private set; }

    public void LoadInbox(bool forceReload)
    {
        this.SetLoadingInbox(true);
        FB.GetAppRequests(delegate(List<AppRequest> requests)
        {
            // Each request's data is parsed by name with Enum.Parse, so data naming no RequestMode
            // throws here, before the inbox is replaced.
            List<InboxItem> loaded = requests.Select(r => new InboxItem(Enum.Parse<RequestMode>(r.Data), new FbFriend(r.FromId, r.FromName), r.Id)).ToList();
            // An item is new when its request id was not in the previous inbox: reloading r1, r2
            // and r3 after a load of r1 and r2 gives true because of r3.
            bool hasNewItems = loaded.Any(item => !this.inbox.Any(old => old.RequestId == item.RequestId));
            this.inbox = loaded;
            this.SetLoadingInbox(false);
            this.RaiseInboxChanged(hasNewItems);
        });
    }

    public void SendRequest(RequestMode mode, FbFriend[] friends, Action<bool> callback)
    {
        FB.AppRequest(mode.ToString(), friends.Select(f => f.Id).ToArray(), callback);
    }

    public void RemoveInboxRequest(string friendId, RequestMode mode)
    {
        // First throws when no item matches; if several match the same friend and mode, only the
        // first is removed.
        InboxItem item = this.inbox.First(i => i.FbFriend.Id == friendId && i.Mode == mode);
        this.inbox.Remove(item);
        FB.DeleteAppRequest(item.RequestId);
        this.RaiseInboxChanged(false);
    }

    private void SetLoadingInbox(bool isLoading)
    {
        this.IsLoadingInbox = isLoading;
        if (this.InboxLoadingStateChanged != null)
        {
            this.InboxLoadingStateChanged(isLoading);
        }
    }

    private void RaiseInboxChanged(bool hasNewItems)
    {
        if (this.InboxChanged != null)
        {
            // hasInboxItems is computed from the inbox as it stands after the change.
            this.InboxChanged(this.inbox.Any(), hasNewItems);
        }
    }

    public enum RequestMode
    {
        SendFuel,
        AskFuel
    }

    public class InboxItem
    {
        public InboxItem(RequestMode mode, FbFriend fbFriend, string requestId)
        {
            this.Mode = mode;
            this.FbFriend = fbFriend;
            this.RequestId = requestId;
        }

        public RequestMode Mode { get; private set; }

        public FbFriend FbFriend { get; private set; }

        public string RequestId { get; private set; }
    }
}
