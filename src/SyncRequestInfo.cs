/*
 * Holds the identity values for a sync request, with one factory per platform that fills only that
 * platform's fields and leaves the other platform's fields null.
 */
using UnityEngine;

public class SyncRequestInfo
{
	public string GameCenterPlayerId { get; private set; }
	public string FacebookUserId { get; private set; }
	public string FacebookAccessToken { get; private set; }

	public string GooglePlayerId { get; private set; }
	public string GoogleIdToken { get; private set; }

	public static SyncRequestInfo CreateForIOS(string gameCenterPlayerId, string facebookUserId, string facebookAccessToken)
	{
		// The Google fields stay null for an iOS request.
		return new SyncRequestInfo { GameCenterPlayerId = gameCenterPlayerId, FacebookUserId = facebookUserId, FacebookAccessToken = facebookAccessToken };
	}

	public static SyncRequestInfo CreateForAndroid(string googlePlayerId, string googleIdToken)
	{
		// The Game Center and Facebook fields stay null for an Android request.
		return new SyncRequestInfo { GooglePlayerId = googlePlayerId, GoogleIdToken = googleIdToken };
	}
}
