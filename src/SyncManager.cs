using System;
using Amazon.CognitoSync.SyncManager;

/// <summary>
/// Syncs the signed-in player's save with the cloud-save server.
/// </summary>
public class SyncManager
{
    public static SyncManager Instance { get; private set; } = new SyncManager();

    public event EventHandler<MySyncSuccessEventArgs> SyncSuccess;

    /// <summary>
    /// The signed-in player, made with the platform's factory; null while nobody is signed in.
    /// </summary>
    public SyncRequestInfo RequestInfo { get; set; }

    public void Synchronize(bool force)
    {
        if (this.RequestInfo == null)
        {
            return;
        }
        string playerId = this.RequestInfo.GooglePlayerId ?? this.RequestInfo.GameCenterPlayerId;
        MySyncSuccessEventArgs args = new MySyncSuccessEventArgs(CloudSaveServer.Sync(playerId));
        if (this.SyncSuccess != null)
        {
            this.SyncSuccess(this, args);
        }
    }
}
