using UnityEngine;

/// <summary>
/// The analytics service is not here: events are logged.
/// </summary>
public class Analytics
{
    public static Analytics Instance { get; private set; } = new Analytics();

    public void LogRewardReceived(string eventName, QuestReward reward)
    {
        Debug.Log("Analytics: " + eventName + ", stamina " + reward.Stamina);
    }
}
