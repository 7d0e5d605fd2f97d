using System;

/// <summary>
/// Boxes that open with time. The tutorial ends when the boxes are first viewed.
/// </summary>
public class TimeBoxes
{
    public static TimeBoxes Instance { get; private set; } = new TimeBoxes();

    public event Action<bool> CanClaimStateChanged;

    public event Action TimeBoxesViewed;

    public bool CanClaim { get; private set; }

    public bool IsTutorialDone { get; private set; }

    /// <summary>
    /// True when a box becomes claimable, false when it is claimed.
    /// </summary>
    public void SetCanClaim(bool canClaim)
    {
        if (this.CanClaim == canClaim)
        {
            return;
        }
        this.CanClaim = canClaim;
        if (this.CanClaimStateChanged != null)
        {
            this.CanClaimStateChanged(canClaim);
        }
    }

    public void View()
    {
        this.IsTutorialDone = true;
        if (this.TimeBoxesViewed != null)
        {
            this.TimeBoxesViewed();
        }
    }
}
