using System;

/// <summary>
/// A reward for watching a video. The reward waits from the watched video until it is claimed.
/// </summary>
public class VideoQuest : SpecialQuest
{
    public event Action Claimed;

    public bool IsWaitingForClaim { get; private set; }

    public void VideoWatched()
    {
        this.IsWaitingForClaim = true;
    }

    public void Claim()
    {
        this.IsWaitingForClaim = false;
        if (this.Claimed != null)
        {
            this.Claimed();
        }
    }
}
