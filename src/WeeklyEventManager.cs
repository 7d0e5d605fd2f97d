/*
 * Drives the weekly event from the time left on each tick, through its shared EventData.
 */
using System;

public class WeeklyEventManager
{
    public static WeeklyEventManager Instance { get; private set; } = new WeeklyEventManager();

    public event Action NotificationUpgraded;

    public WeeklyEventData EventData { get; private set; } = new WeeklyEventData();

    public bool NeedShowNotification { get; private set; }

    public bool NeedShowRewardMenu { get; private set; }

    /// <summary>
    /// The event runs while time is left. When it ends, its reward menu and notification wait.
    /// </summary>
    public void Tick(TimeSpan timeLeft)
    {
        // Any positive time keeps the event Running and refreshes its timer.
        if (timeLeft > TimeSpan.Zero)
        {
            this.EventData.UpdateTimer(WeeklyEventState.Running, timeLeft);
        }
        else if (this.EventData.EventState == WeeklyEventState.Running)
        {
            // Only a Running event switches to Finished, so the finish happens once; later zero
            // ticks, or a zero tick before the event ran, do nothing.
            this.EventData.UpdateTimer(WeeklyEventState.Finished, TimeSpan.Zero);
            // Both flags stay set, because nothing here clears them.
            this.NeedShowRewardMenu = true;
            this.NeedShowNotification = true;
            if (this.NotificationUpgraded != null)
            {
                this.NotificationUpgraded();
            }
        }
    }
}
