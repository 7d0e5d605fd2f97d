/// <summary>
/// States of the weekly event: not yet begun, running, or over.
/// </summary>
public enum WeeklyEventState
{
    NotStarted,
    Running,
    Finished
}
