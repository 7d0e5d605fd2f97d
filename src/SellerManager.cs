using System;

/// <summary>
/// The trader. It is new while it holds goods that the player has not seen.
/// </summary>
public class SellerManager
{
    public static SellerManager Instance { get; private set; } = new SellerManager();

    public event Action<bool> IsNewStateChanged;

    public bool IsNew { get; private set; } = true;

    public void SetIsNew(bool isNew)
    {
        if (this.IsNew == isNew)
        {
            return;
        }
        this.IsNew = isNew;
        if (this.IsNewStateChanged != null)
        {
            this.IsNewStateChanged(isNew);
        }
    }
}
