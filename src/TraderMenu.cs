/*
 * Wraps a trader content instance in a window, forwarding show, show-completed and hide to it.
 * Init passes the menu, the reward fade image and whether to open the sell view. Hide lets the
 * content handle hiding first, then requests a sync only when the content reports it needs one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TraderMenu : WindowMenu
{
    public TraderContent TraderContent
    {
        get;
        private set;
    }

    [SerializeField]
    private TextV2 caption;

    [SerializeField]
    private PrefabInstance instanceTraderContent;

    [SerializeField]
    private RawImage craftRewardFade;

    protected override void Awake()
    {
        base.Awake();
        base.FullscreenCloseButtonClicked.AddListener(this.RaiseMenuClosed);
        this.caption.text = LocalizationManager.Instance.Get("menu.trader.caption");
        // The content instance is fetched once here and kept in the TraderContent property.
        this.TraderContent = this.instanceTraderContent.GetInstance<TraderContent>();
        this.TraderContent.gameObject.SetActive(true);
    }

    public void Init(bool showSellMenu = false)
    {
        this.TraderContent.Init(this, this.craftRewardFade, showSellMenu);
    }

    public override void Show()
    {
        base.Show();
        this.TraderContent.OnShow();
    }

    public override void Hide()
    {
        this.TraderContent.OnHide();
        base.Hide();
        if (this.TraderContent.NeedSyncOnHide)
        {
            SyncManager.Instance.Synchronize(false);
        }
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
        this.TraderContent.OnShowCompleted();
    }

    public override void SaveState(out Action<CommonMenu> initializer, out Action<CommonMenu> actionAfterPresent, out bool stopSavingState)
    {
        // Restoring the menu reinitialises it without the sell view; stopSavingState is set to
        // true.
        initializer = delegate(CommonMenu m)
        {
            ((TraderMenu)m).Init(false);
        };
        actionAfterPresent = null;
        stopSavingState = true;
    }
}
