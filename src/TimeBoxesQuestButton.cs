/*
 * Runs the time-boxes quest button: Init sets the type, balloon text and completed or red-mark
 * state from TimeBoxes, shows a hint balloon while its tutorial isn't done, and subscribes to
 * claim-state and viewed events, which Unsubscribe detaches. When a box becomes claimable the
 * owning panel animates the button as completed; viewing the boxes clears the new state and the
 * hint.
 */
using UnityEngine;

public class TimeBoxesQuestButton : BaseQuestButton
{
    /// <summary>
    /// Owning panel, set in Init and used to animate completion.
    /// </summary>
    private QuestsPanel panel;
    private BalloonMessage balloon;

    public void Init(QuestsPanel panel)
    {
        base.Type = QuestType.TimeBoxes;
        this.panel = panel;
        base.SetBalloonText();
        if (TimeBoxes.Instance.CanClaim)
        {
            base.PrepareToAnimateAsCompleted();
        }
        else
        {
            base.SetRedMark(SpecialQuestManager.Instance.TimeBoxesQuest.IsNew);
            base.SetCompleted(false);
        }
        base.Button.onClick.AddListener(this.OnButtonClicked);
        if (!TimeBoxes.Instance.IsTutorialDone)
        {
            string text = LocalizationManager.Instance.Get("gui.balloon.openBox");
            this.balloon = MapController.Instance.BalloonMsgManager.SpawnBalloon(text, base.Button.transform, Corners.CornerType.Right, false, 10f, false, false);
        }
        TimeBoxes.Instance.CanClaimStateChanged += this.OnTimeBoxClaimStateChanged;
        TimeBoxes.Instance.TimeBoxesViewed += this.OnTimeBoxesViewed;
    }

    private void OnButtonClicked()
    {
        base.RaiseButtonClicked();
    }

    public override void Unsubscribe()
    {
        TimeBoxes.Instance.CanClaimStateChanged -= this.OnTimeBoxClaimStateChanged;
        TimeBoxes.Instance.TimeBoxesViewed -= this.OnTimeBoxesViewed;
        base.Unsubscribe();
    }

    private void OnTimeBoxClaimStateChanged(bool canClaim)
    {
        if (canClaim)
        {
            this.panel.AnimateCompletedQuest(this);
        }
        else
        {
            // Losing the claimable state falls back to the uncompleted look, with the red mark
            // from the quest's new state.
            base.SetRedMark(SpecialQuestManager.Instance.TimeBoxesQuest.IsNew);
            base.SetCompleted(false);
        }
    }

    private void OnTimeBoxesViewed()
    {
        SpecialQuestManager.Instance.TimeBoxesQuest.RemoveNewState();
        // The red mark then stays only while a box can be claimed.
        base.SetRedMark(TimeBoxes.Instance.CanClaim);
        if (this.balloon != null)
        {
            this.balloon.Close();
            this.balloon = null;
        }
    }
}
