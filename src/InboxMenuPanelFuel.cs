using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend's fuel request in the inbox.
/// </summary>
public class InboxMenuPanelFuel : InboxMenuPanel
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private TextV2 labelFriendName;

    public event Action<InboxMenuPanelFuel> ButtonClicked;

    public Button Button
    {
        get { return this.button; }
    }

    public FbRequests.RequestMode RequestMode { get; private set; }

    public FbFriend FbFriend { get; private set; }

    private void Awake()
    {
        this.button.onClick.AddListener(this.OnButtonClicked);
    }

    public void Init(FbRequests.RequestMode mode, FbFriend friend)
    {
        base.PanelType = InboxMenuPanel.Type.Stamina;
        this.RequestMode = mode;
        this.FbFriend = friend;
        this.labelFriendName.text = friend.Name;
    }

    /// <summary>
    /// Greys the button but keeps it tappable, since the menu answers a tap on a full tank with a
    /// warning.
    /// </summary>
    public void SetButtonActive(bool active)
    {
        Disabler.SetUIElementGrayscale(this.button.transform, !active, null);
    }

    private void OnButtonClicked()
    {
        if (this.ButtonClicked != null)
        {
            this.ButtonClicked(this);
        }
    }
}
