/*
 * Drives a special-quest button on the quests panel: InitSpecial picks the head image, red mark
 * and tap colour for the given quest type and hooks the click handler. For video and trader types
 * it also subscribes to their change events, which Unsubscribe later detaches. The tap colour
 * comes from SetCompleted, which maps the quest type to a red, green or gold button sprite pair.
 * Clicking clears the quest's new state and red mark where the type has one, then raises the base
 * click event. Pressing lowers the head image a few units and releasing puts it back.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuestButton : BaseQuestButton, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    private SpriteHolder questTapHolder;

    [SerializeField]
    private Transform headHolder;

    [SerializeField]
    private Image imageHead;

    [SerializeField]
    private UnitsHeadsStorage heads;

    /// <summary>
    /// Resting local y of the head holder, captured in Awake so press and release always move
    /// relative to the same origin.
    /// </summary>
    private float headMaskOriginY;

    protected override void Awake()
    {
        base.Awake();
        this.headMaskOriginY = this.headHolder.localPosition.y;
    }

    public void InitSpecial(QuestType questType)
    {
        this.Type = questType;
        base.SetBalloonText();
        Sprite sprite = null;
        // Each case sets the head sprite and the initial red mark and tap; RateGame and DownloadDA
        // prepare the completed animation instead. Types not listed, such as TimeBoxes or
        // WeeklyEvent, throw.
        switch (questType)
        {
            case QuestType.CrashSupport:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.radio);
                base.SetRedMark(SpecialQuestManager.Instance.CrashQuest.IsNew);
                this.SetCompleted(false);
                break;
            }
            case QuestType.CoinsVideo:
            case QuestType.StaminaVideo:
            {
                // Video types set their own head sprite in CommonVideoInit, so sprite stays null
                // and the later SetHeadSprite is skipped.
                this.CommonVideoInit();
                break;
            }
            case QuestType.RateGame:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.bill);
                base.PrepareToAnimateAsCompleted();
                break;
            }
            case QuestType.DailyQuest:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.bill);
                break;
            }
            case QuestType.Trader:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.seller);
                base.SetRedMark(SellerManager.Instance.IsNew);
                this.SetCompleted(false);
                // Trader keeps following the seller's new state; Unsubscribe detaches this
                // handler.
                SellerManager.Instance.IsNewStateChanged += this.OnTraderIsNewStateChanged;
                break;
            }
            case QuestType.DownloadDA:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.deadahead);
                base.PrepareToAnimateAsCompleted();
                break;
            }
            case QuestType.Inbox:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.fuel);
                base.SetRedMark(SpecialQuestManager.Instance.Inbox.IsNew);
                this.SetCompleted(false);
                break;
            }
            case QuestType.Roulette:
            {
                sprite = this.heads.GetSprite(UnitsHeadsStorage.Head.spin);
                base.SetRedMark(SpecialQuestManager.Instance.RouletteQuest.IsNew);
                this.SetCompleted(false);
                break;
            }
            default:
            {
                throw new InvalidOperationException("Init special quest with wrong type: " + questType);
            }
        }
        if (sprite != null)
        {
            this.SetHeadSprite(sprite);
        }
        this.Button.onClick.AddListener(this.OnSpecialQuestButtonClicked);
    }

    private void CommonVideoInit()
    {
        VideoQuest quest = SpecialQuestManager.Instance.GetVideoQuest(this.Type);
        // Subscribed here and detached in Unsubscribe for both video types.
        quest.Claimed += this.OnVideoQuestRewardClaimed;
        Sprite head = null;
        if (this.Type == QuestType.CoinsVideo)
        {
            head = this.heads.GetSprite(UnitsHeadsStorage.Head.coin);
        }
        else
        {
            head = this.heads.GetSprite(UnitsHeadsStorage.Head.fuel);
        }
        this.SetHeadSprite(head);
        // A reward waiting to be claimed shows as completed; otherwise the quest's new state
        // drives the red mark.
        if (quest.IsWaitingForClaim)
        {
            base.PrepareToAnimateAsCompleted();
        }
        else
        {
            base.SetRedMark(quest.IsNew);
            this.SetCompleted(false);
        }
    }

    private void OnVideoQuestRewardClaimed()
    {
        // After claiming, the button returns to the uncompleted green tap with no red mark.
        base.SetRedMark(false);
        this.SetCompleted(false);
    }

    private void SetQuestTap(QuestTap tap)
    {
        // Sprite names come from the lowercased enum name: QuestTap.Green gives "quest_green" for
        // the normal image and "quest_green_tap" for the pressed one.
        string spriteName = "quest_" + tap.ToString().ToLowerInvariant();
        base.Button.image.sprite = this.questTapHolder.GetSprite(spriteName);
        // SpriteState is a struct, so it is copied, changed and assigned back; changing the copy
        // alone would not affect the button.
        SpriteState spriteState = base.Button.spriteState;
        spriteState.pressedSprite = this.questTapHolder.GetSprite(spriteName + "_tap");
        base.Button.spriteState = spriteState;
    }

    private void SetHeadSprite(Sprite head)
    {
        this.imageHead.sprite = head;
        // SetNativeSize resizes the image to each new sprite's own size.
        this.imageHead.SetNativeSize();
    }

    public override void Unsubscribe()
    {
        // Only types that subscribed to events in InitSpecial need extra work before the base
        // unsubscribe.
        switch (base.Type)
        {
            case QuestType.CoinsVideo:
            case QuestType.StaminaVideo:
            {
                SpecialQuestManager.Instance.GetVideoQuest(base.Type).Claimed -= this.OnVideoQuestRewardClaimed;
                break;
            }
            case QuestType.Trader:
            {
                SellerManager.Instance.IsNewStateChanged -= this.OnTraderIsNewStateChanged;
                break;
            }
        }
        base.Unsubscribe();
    }

    public void OnPointerDown(PointerEventData data)
    {
        Vector3 localPosition = this.headHolder.localPosition;
        // On press the head drops 3 units below its resting y; OnPointerUp restores it.
        localPosition.y = this.headMaskOriginY - 3f;
        this.headHolder.localPosition = localPosition;
    }

    public void OnPointerUp(PointerEventData data)
    {
        Vector3 localPosition = this.headHolder.localPosition;
        localPosition.y = this.headMaskOriginY;
        this.headHolder.localPosition = localPosition;
    }

    private void OnTraderIsNewStateChanged(bool isNew)
    {
        base.SetRedMark(isNew);
    }

    /// <summary>
    /// isCompleted matters only for video and daily quests, which turn gold when completed; crash
    /// support and inbox are always red, the other listed types always green, and any other type
    /// throws.
    /// </summary>
    public override void SetCompleted(bool isCompleted)
    {
        switch (base.Type)
        {
            case QuestType.CrashSupport:
            case QuestType.Inbox:
            {
                this.SetQuestTap(QuestTap.Red);
                break;
            }
            case QuestType.TimeBoxes:
            case QuestType.RateGame:
            case QuestType.Trader:
            case QuestType.DownloadDA:
            case QuestType.Roulette:
            case QuestType.WeeklyEvent:
            {
                this.SetQuestTap(QuestTap.Green);
                break;
            }
            case QuestType.CoinsVideo:
            case QuestType.StaminaVideo:
            case QuestType.DailyQuest:
            {
                this.SetQuestTap(isCompleted ? QuestTap.Gold : QuestTap.Green);
                break;
            }
            default:
            {
                throw new InvalidOperationException("unexpected QuestType: " + base.Type);
            }
        }
    }

    private void OnSpecialQuestButtonClicked()
    {
        switch (base.Type)
        {
            case QuestType.CoinsVideo:
            case QuestType.StaminaVideo:
            {
                VideoQuest videoQuest = SpecialQuestManager.Instance.GetVideoQuest(base.Type);
                // While a video reward waits to be claimed the red mark stays; the new state is
                // cleared either way.
                if (!videoQuest.IsWaitingForClaim)
                {
                    base.SetRedMark(false);
                }
                videoQuest.RemoveNewState();
                break;
            }
            case QuestType.CrashSupport:
            {
                SpecialQuestManager.Instance.CrashQuest.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            case QuestType.RateGame:
            {
                SpecialQuestManager.Instance.RateGameQuest.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            case QuestType.DownloadDA:
            {
                SpecialQuestManager.Instance.CrossPromoQuestDA.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            case QuestType.Inbox:
            {
                SpecialQuestManager.Instance.Inbox.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            case QuestType.Roulette:
            {
                SpecialQuestManager.Instance.RouletteQuest.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            case QuestType.WeeklyEvent:
            {
                SpecialQuestManager.Instance.WeeklyEventQuest.RemoveNewState();
                base.SetRedMark(false);
                break;
            }
            // Types without a new state here, such as DailyQuest, TimeBoxes and Trader, go
            // straight to the click event.
            default:
            {
                break;
            }
        }
        // Raised for every type, after the state changes above.
        base.RaiseButtonClicked();
    }

    private enum QuestTap
    {
        Gold = 0,
        Green = 1,
        Red = 2
    }
}
