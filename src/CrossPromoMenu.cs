/*
 * Presents a cross-promotion quest as a window: Init must supply the quest before Show, which
 * reports the showing to the quest, fills the three labels from it and unlocks input. The link
 * button and the fullscreen close button both lock the menu and ask for it to close. Only the link
 * path sets a flag, and the link is opened in the hide-finished callback, after the closing has
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoMenu : WindowMenu
{
    [SerializeField]
    private Button buttonOpenLink;

    [SerializeField]
    private TextV2 labelTitle;

    [SerializeField]
    private TextV2 labelDescription;

    [SerializeField]
    private TextV2 labelDownload;

    private CrossPromoQuest quest;
    /// <summary>
    /// Set by the link button and read once hiding finishes; Show clears it so an earlier choice
    /// never carries into the next showing.
    /// </summary>
    private bool openLinkOnHide;

    protected override void Awake()
    {
        base.Awake();
        this.buttonOpenLink.onClick.AddListener(this.OnClickButtonLink);
        base.HideFinished += this.OnHideMenuFinished;
        base.FullscreenCloseButtonClicked.AddListener(this.OnFullscreenCloseButtonClicked);
    }

    public void Init(CrossPromoQuest quest)
    {
        this.quest = quest;
    }

    public override void Show()
    {
        base.Show();
        this.quest.MenuShowed();
        this.quest.ShowLater();
        this.openLinkOnHide = false;
        this.ApplyLocalization();
        this.Unlock();
    }

    private void ApplyLocalization()
    {
        this.labelTitle.text = this.quest.GetTitle();
        this.labelDescription.text = this.quest.GetDescription();
        this.labelDownload.text = this.quest.GetButtonText();
    }

    private void OnClickButtonLink()
    {
        this.Lock();
        this.openLinkOnHide = true;
        base.RaiseMenuClosed();
    }

    private void OnFullscreenCloseButtonClicked()
    {
        this.Lock();
        this.openLinkOnHide = false;
        base.RaiseMenuClosed();
    }

    private void OnHideMenuFinished(CommonMenu menu)
    {
        if (this.openLinkOnHide)
        {
            this.quest.OpenLink();
        }
    }
}
