/*
 * Lists a friend's inbox requests as fuel panels and lets the player accept sent fuel or answer
 * fuel requests. Show subscribes to inbox, loading-state and stamina events and asks for the inbox
 * to be loaded. Each inbox change rebuilds all panels from the current inbox, and each stamina
 * change updates the buttons. Accepting fuel gives a stamina reward, animates it from the pressed
 * button, removes the request and its panel, and closes the menu once no panels remain. Hide and
 * OnDisable both unsubscribe, and removing a handler that is not attached does nothing, so running
 * both has no extra effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InboxMenu : WindowMenu 
{
    [SerializeField]
    private TextV2 caption;

    [SerializeField]
    private Button buttonAcceptAll;

    [SerializeField]
    private VerticalLayoutGroup scrollContent;

    [SerializeField]
    private InboxMenuPanelFuel panelPrefabFuel;

    [SerializeField]
    private RectTransform activityIndicator;

    /// <summary>
    /// Mirrors the children of scrollContent in creation order; accept-all takes panels from the
    /// front of this list.
    /// </summary>
    private List<InboxMenuPanel> panels = new List<InboxMenuPanel>();
    /// <summary>
    /// True only while a request is being removed through FbRequests, so an inbox change raised
    /// during that call doesn't rebuild the panels.
    /// </summary>
    private bool ignoreInboxChangedEvent;

    protected override void Awake()
    {
        base.Awake();
        base.FullscreenCloseButtonClicked.AddListener(base.RaiseMenuClosed);
        this.caption.text = LocalizationManager.Instance.Get("menu.Inbox.Title");
        this.buttonAcceptAll.onClick.AddListener(this.OnButtonAcceptAllClicked);
        this.buttonAcceptAll.GetComponentInChildren<TextV2>().text = LocalizationManager.Instance.Get("menu.Inbox.AcceptAll");
    }

    public override void Show()
    {
        base.Show();
        this.Subscribe();
        FacebookManager.FbRequests.LoadInbox(false);
    }

    public override void Hide()
    {
        this.Unsubscribe();
        base.Hide();
    }

    private void OnDisable()
    {
        this.Unsubscribe();
    }

    private void Subscribe()
    {
        FacebookManager.FbRequests.InboxChanged += this.OnInboxChanged;
        // Builds panels from the current inbox right away; allowClosing is false so opening with
        // an empty inbox shows an empty list instead of closing at once.
        this.OnInboxChangedInternal(FacebookManager.FbRequests.Inbox.Any(), false);
        FacebookManager.FbRequests.InboxLoadingStateChanged += this.OnInboxLoadingStateChanged;
        this.OnInboxLoadingStateChanged(FacebookManager.FbRequests.IsLoadingInbox);
        StaminaManager.Instance.StaminaChanged += this.OnStaminaChanged;
        // Passing the current value as both old and new only triggers a button refresh.
        this.OnStaminaChanged(StaminaManager.Instance.Stamina, StaminaManager.Instance.Stamina);
    }

    private void Unsubscribe()
    {
        FacebookManager.FbRequests.InboxChanged -= this.OnInboxChanged;
        FacebookManager.FbRequests.InboxLoadingStateChanged -= this.OnInboxLoadingStateChanged;
        StaminaManager.Instance.StaminaChanged -= this.OnStaminaChanged;
    }

    private void OnInboxChanged(bool hasInboxItems, bool hasNewItems)
    {
        // Changes that arrive after opening may close the menu when the last item disappears.
        this.OnInboxChangedInternal(hasInboxItems, true);
    }

    private void OnInboxChangedInternal(bool hasInboxItems, bool allowClosing)
    {
        // While RemoveInboxRequest runs the rebuild is skipped; that method removes its single
        // panel itself.
        if (this.ignoreInboxChangedEvent)
        {
            return;
        }
        this.CreatePanels();
        if (!hasInboxItems && allowClosing)
        {
            base.RaiseMenuClosed();
        }
    }

    private void OnInboxLoadingStateChanged(bool isLoading)
    {
        this.activityIndicator.gameObject.SetActive(isLoading);
    }

    private void OnStaminaChanged(int oldValue, int value)
    {
        this.UpdateButtons();
    }

    private void UpdateButtons()
    {
        this.UpdateAcceptAllButton();
        this.UpdatePanelButtons();
    }

    private void UpdateAcceptAllButton()
    {
        bool gray;
        if (StaminaManager.Instance.IsFull)
        {
            gray = true;
        }
        else
        {
            // Grayed when stamina is full or when no panel offers fuel to accept; AskFuel panels
            // don't count, because accept-all only takes sent fuel.
            gray = !this.panels.Any(p => p.PanelType == InboxMenuPanel.Type.Stamina && ((InboxMenuPanelFuel)p).RequestMode == FbRequests.RequestMode.SendFuel);
        }
        Disabler.SetUIElementGrayscale(this.buttonAcceptAll.transform, gray, null);
    }

    private void UpdatePanelButtons()
    {
        bool isFull = StaminaManager.Instance.IsFull;
        foreach (InboxMenuPanel inboxMenuPanel in this.panels)
        {
            if (inboxMenuPanel.PanelType == InboxMenuPanel.Type.Stamina)
            {
                InboxMenuPanelFuel inboxMenuPanelFuel = (InboxMenuPanelFuel)inboxMenuPanel;
                if (inboxMenuPanelFuel.RequestMode == FbRequests.RequestMode.SendFuel)
                {
                    // Only panels offering fuel are toggled; buttons on AskFuel panels are left as
                    // they are.
                    inboxMenuPanelFuel.SetButtonActive(!isFull);
                }
            }
        }
    }

    private void OnButtonAcceptAllClicked()
    {
        if (StaminaManager.Instance.IsFull)
        {
            this.ShowFuelIsFullWarning();
            return;
        }

        // Accepts only as many requests as needed to refill, rounding up: with 25 missing and 10
        // per request, 25 / 10 = 2 remainder 5, so 3 requests are taken and 30 stamina is given.
        int missingStamina = StaminaManager.Instance.MaxStamina - StaminaManager.Instance.Stamina;
        int staminaPerFacebookRequest = WebConfigParams.Instance.StaminaPerFacebookRequest;
        int requestsNeeded = missingStamina / staminaPerFacebookRequest;
        if (missingStamina % staminaPerFacebookRequest > 0)
        {
            requestsNeeded++;
        }
        List<InboxMenuPanelFuel> panelsToAccept = new List<InboxMenuPanelFuel>();
        foreach (InboxMenuPanel inboxMenuPanel in this.panels)
        {
            // Stops once enough panels are collected; the rest stay in the list.
            if (panelsToAccept.Count >= requestsNeeded)
            {
                break;
            }
            if (inboxMenuPanel.PanelType == InboxMenuPanel.Type.Stamina)
            {
                InboxMenuPanelFuel inboxMenuPanelFuel = (InboxMenuPanelFuel)inboxMenuPanel;
                if (inboxMenuPanelFuel.RequestMode == FbRequests.RequestMode.SendFuel)
                {
                    panelsToAccept.Add(inboxMenuPanelFuel);
                }
            }
        }
        // Nothing is given when no panel offers fuel.
        if (panelsToAccept.Count == 0)
        {
            return;
        }
        var reward = new QuestReward()
        {
            Stamina = panelsToAccept.Count * staminaPerFacebookRequest
        };
        reward.Give(true, true, DropManager.RandomSeed.Common);
        Analytics.Instance.LogRewardReceived("FBAcceptFuelAll", reward);
        // The reward flies from the centre of the accept-all button: GetWorldCorners fills
        // bottom-left, top-left, top-right, bottom-right, so averaging corners 0 and 2 gives the
        // middle.
        Vector3[] corners = new Vector3[4];
        this.buttonAcceptAll.transform.GetComponent<RectTransform>().GetWorldCorners(corners);
        Vector3 worldPos = (corners[0] + corners[2]) / 2f;
        Game.Instance.FlyingRewardAnimator.AnimateReward(reward, delegate(RewardType rewardType, FlyingRewardAnimator.Positions positions)
        {
            positions.StartPosition = new FlyingMoney.AnimPosition(worldPos, null);
        }, null, FlyingMoney.Options.None, null, false);
        // Each chosen request is removed from the inbox and its panel destroyed here, after the
        // loop over panels, so that loop never sees the list change.
        foreach (InboxMenuPanelFuel panel in panelsToAccept)
        {
            this.RemoveInboxRequest(panel);
        }
        this.CloseIfEmpty();
    }

    private void CloseIfEmpty()
    {
        if (this.panels.Count == 0)
        {
            base.RaiseMenuClosed();
        }
    }

    private void DestroyPanels()
    {
        int childCount = this.scrollContent.transform.childCount;
        // Walks children from the last index down; Destroy only takes effect at the end of the
        // frame, so the children keep their indices while the loop runs.
        for (int i = childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(this.scrollContent.transform.GetChild(i).gameObject);
        }
        this.panels.Clear();
    }

    private void CreatePanels()
    {
        this.DestroyPanels();
        // Every inbox item, whatever its mode, gets a fuel panel; the mode passed to Init decides
        // whether it offers or asks for fuel.
        foreach (FbRequests.InboxItem inboxItem in FacebookManager.FbRequests.Inbox)
        {
            InboxMenuPanelFuel inboxMenuPanelFuel = UnityEngine.Object.Instantiate(this.panelPrefabFuel, this.scrollContent.transform, false);
            inboxMenuPanelFuel.Init(inboxItem.Mode, inboxItem.FbFriend);
            this.panels.Add(inboxMenuPanelFuel);
            inboxMenuPanelFuel.ButtonClicked += this.OnPanelButtonClicked;
            inboxMenuPanelFuel.gameObject.SetActive(true);
        }
        // Rebuilt panels start with buttons matching the current stamina.
        this.UpdateButtons();
    }

    private void OnPanelButtonClicked(InboxMenuPanelFuel panel)
    {
        FbRequests.RequestMode requestMode = panel.RequestMode;
        // SendFuel panels are accepted here and AskFuel panels are answered by sending fuel to
        // that friend; any other mode does nothing.
        if (requestMode != FbRequests.RequestMode.SendFuel)
        {
            if (requestMode == FbRequests.RequestMode.AskFuel)
            {
                FacebookManager.FbRequests.SendRequest(FbRequests.RequestMode.SendFuel, new FbFriend[]
                {
                    panel.FbFriend
                }, delegate(bool success)
                {
                    Debug.Log("InboxMenu, send request done");
                    // The panel may have been answered or rebuilt while the request was open: the
                    // friend's current panel, if any, is the one removed.
                    InboxMenuPanelFuel current = this.panels.OfType<InboxMenuPanelFuel>().FirstOrDefault(p => p.FbFriend.Id == panel.FbFriend.Id && p.RequestMode == panel.RequestMode);
                    if (success && current != null)
                    {
                        this.SendFuel(current);
                    }
                });
            }
        }
        else if (StaminaManager.Instance.IsFull)
        {
            this.ShowFuelIsFullWarning();
        }
        else
        {
            this.AcceptFuel(panel);
        }
    }

    private void ShowFuelIsFullWarning()
    {
        WarningMessageManager.Instance.ShowMessage(LocalizationManager.Instance.Get("menu.Inbox.FuelIsFull"));
    }

    private void AcceptFuel(InboxMenuPanelFuel panel)
    {
        // Precondition: only a panel offering fuel can be accepted; any other mode throws with the
        // mode name.
        if (panel.RequestMode != FbRequests.RequestMode.SendFuel)
        {
            throw new InvalidOperationException(panel.RequestMode.ToString());
        }
        QuestReward reward = new QuestReward
        {
            Stamina = WebConfigParams.Instance.StaminaPerFacebookRequest
        };
        reward.Give(true, true, DropManager.RandomSeed.Common);
        Analytics.Instance.LogRewardReceived("FBAcceptFuelOne", reward);
        Vector3[] corners = new Vector3[4];
        panel.Button.transform.GetComponent<RectTransform>().GetWorldCorners(corners);
        // Same centre-of-button start as accept-all, but from the pressed panel's button.
        Vector3 worldPos = (corners[0] + corners[2]) / 2f;
        Game.Instance.FlyingRewardAnimator.AnimateReward(reward, delegate(RewardType rewardType, FlyingRewardAnimator.Positions positions)
        {
            positions.StartPosition = new FlyingMoney.AnimPosition(worldPos, null);
        }, null, FlyingMoney.Options.None, null, false);
        this.RemoveInboxRequest(panel);
        this.CloseIfEmpty();
    }

    private void SendFuel(InboxMenuPanelFuel panel)
    {
        // Reached only after the send request succeeded; the answered request is then removed like
        // an accepted one.
        if (panel.RequestMode != FbRequests.RequestMode.AskFuel)
        {
            throw new InvalidOperationException(panel.RequestMode.ToString());
        }
        this.RemoveInboxRequest(panel);
        this.CloseIfEmpty();
    }

    private void RemoveInboxRequest(InboxMenuPanelFuel panel)
    {
        // The flag brackets the call, so an InboxChanged raised synchronously inside it returns
        // early instead of destroying every panel, including the one still to be removed here.
        this.ignoreInboxChangedEvent = true;
        FacebookManager.FbRequests.RemoveInboxRequest(panel.FbFriend.Id, panel.RequestMode);
        this.ignoreInboxChangedEvent = false;
        // The panel leaves the list before being destroyed so CloseIfEmpty sees the new count.
        this.panels.Remove(panel);
        UnityEngine.Object.Destroy(panel.gameObject);
    }
}
