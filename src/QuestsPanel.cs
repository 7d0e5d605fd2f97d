/*
 * Builds the map's quest buttons on Start and routes taps to the matching window. One button per
 * special type is cloned from the prefab, except DownloadDA once the promotion is put off; the
 * time-box and weekly-event buttons already sit in the scene and are only initialised. Every
 * button reports taps through ButtonClicked, and only Inbox, Trader and DownloadDA open a window
 * here; other types are ignored. Each window's MenuClosed is answered with Hide, so closing
 * travels from the menu to the panel and back.
 */
using UnityEngine;

/// <summary>
/// The map's quest panel: makes the quest buttons and opens the window of the button tapped.
/// </summary>
public class QuestsPanel : MonoBehaviour
{
    /// <summary>
    /// Buttons are created as children in this order.
    /// </summary>
    private static readonly QuestType[] SpecialTypes =
    {
        QuestType.CrashSupport, QuestType.CoinsVideo, QuestType.StaminaVideo, QuestType.RateGame, QuestType.DailyQuest,
        QuestType.Trader, QuestType.DownloadDA, QuestType.Inbox, QuestType.Roulette
    };

    [SerializeField]
    private QuestButton questButtonPrefab;

    [SerializeField]
    private TimeBoxesQuestButton timeBoxesQuestButton;

    [SerializeField]
    private WeeklyEventQuestButton weeklyEventQuestButton;

    [SerializeField]
    private InboxMenu inboxMenu;

    [SerializeField]
    private TraderMenu traderMenu;

    [SerializeField]
    private CrossPromoMenu crossPromoMenu;

    private void Start()
    {
        foreach (QuestType type in SpecialTypes)
        {
            if (type == QuestType.DownloadDA && SpecialQuestManager.Instance.CrossPromoQuestDA.IsPutOff)
            {
                continue;
            }
            QuestButton button = UnityEngine.Object.Instantiate(this.questButtonPrefab, base.transform, false);
            // The clone is activated explicitly, so it shows even when the prefab is stored
            // inactive.
            button.gameObject.SetActive(true);
            button.InitSpecial(type);
            button.ButtonClicked += this.OnQuestButtonClicked;
        }
        this.timeBoxesQuestButton.Init(this);
        this.timeBoxesQuestButton.ButtonClicked += this.OnQuestButtonClicked;
        this.weeklyEventQuestButton.Init();
        this.weeklyEventQuestButton.ButtonClicked += this.OnQuestButtonClicked;
        // The windows wake with the scene, so the trader content exists before Init, and start closed.
        foreach (CommonMenu menu in new CommonMenu[] { this.inboxMenu, this.traderMenu, this.crossPromoMenu })
        {
            menu.MenuClosed += this.OnMenuClosed;
            menu.gameObject.SetActive(false);
        }
    }

    public void AnimateCompletedQuest(BaseQuestButton button)
    {
        // The animation itself is the renderer's.
        button.PrepareToAnimateAsCompleted();
    }

    private void OnQuestButtonClicked(BaseQuestButton button)
    {
        switch (button.Type)
        {
            case QuestType.Inbox:
            {
                this.OpenMenu(this.inboxMenu);
                break;
            }
            case QuestType.Trader:
            {
                // Init runs before every opening, so the trader content is prepared afresh each
                // time.
                this.traderMenu.Init();
                this.OpenMenu(this.traderMenu);
                break;
            }
            case QuestType.DownloadDA:
            {
                this.crossPromoMenu.Init(SpecialQuestManager.Instance.CrossPromoQuestDA);
                this.OpenMenu(this.crossPromoMenu);
                break;
            }
        }
    }

    private void OpenMenu(CommonMenu menu)
    {
        // ShowCompleted follows Show at once, with no animation between them.
        menu.Show();
        menu.ShowCompleted();
    }

    private void OnMenuClosed(CommonMenu menu)
    {
        menu.Hide();
    }
}
