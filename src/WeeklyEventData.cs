/*
 * Holds the weekly event's state; each UpdateTimer call stores the state, then reports the time
 * left.
 */
using System;

public class WeeklyEventData
{
    public event Action<TimeSpan> TimerUpdated;

    public WeeklyEventState EventState { get; private set; }

    public void UpdateTimer(WeeklyEventState state, TimeSpan timeLeft)
    {
        this.EventState = state;
        if (this.TimerUpdated != null)
        {
            this.TimerUpdated(timeLeft);
        }
    }
}
