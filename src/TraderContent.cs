/*
 * Shows either the buy or the sell view of the trader, chosen at Init and applied on each OnShow.
 * OnShowCompleted clears the trader's new state the first time the trader is seen and flags that a
 * sync is due. OnShow resets that flag, so it tracks only the current showing. OnHide hides
 * whichever view OnShow picked, so OnShow must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trader's buy and sell views. Seeing the trader clears its new state, which the next sync saves.
/// </summary>
public class TraderContent : MonoBehaviour
{
    [SerializeField]
    private RectTransform buyView;

    [SerializeField]
    private RectTransform sellView;

    private bool showSellMenu;
    private RectTransform shownView;

    public bool NeedSyncOnHide { get; private set; }

    public void Init(TraderMenu menu, RawImage craftRewardFade, bool showSellMenu)
    {
        this.showSellMenu = showSellMenu;
    }

    public void OnShow()
    {
        this.NeedSyncOnHide = false;
        this.shownView = this.showSellMenu ? this.sellView : this.buyView;
        this.buyView.gameObject.SetActive(!this.showSellMenu);
        this.sellView.gameObject.SetActive(this.showSellMenu);
    }

    public void OnShowCompleted()
    {
        if (SellerManager.Instance.IsNew)
        {
            SellerManager.Instance.SetIsNew(false);
            this.NeedSyncOnHide = true;
        }
    }

    public void OnHide()
    {
        this.shownView.gameObject.SetActive(false);
    }
}
