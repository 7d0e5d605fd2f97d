/*
 * Shows the weekly event quest button with a countdown: the timer event writes the remaining time
 * while the event runs and clears it otherwise, then repositions the text once its size is read.
 * Init and the notification-upgraded handler set the same state, either the completed animation
 * when a reward menu is due or the red mark from the notification flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class WeeklyEventQuestButton : BaseQuestButton
{
    [SerializeField]
    private TextV2 timerText;

    protected override void Awake()
    {
        base.Awake();
        // Subscribed in Awake rather than Init, so the timer updates even before Init; OnDestroy
        // detaches it.
        WeeklyEventManager.Instance.EventData.TimerUpdated += this.OnEventTimerUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        WeeklyEventManager.Instance.EventData.TimerUpdated -= this.OnEventTimerUpdated;
    }

    private void OnEventTimerUpdated(TimeSpan timeLeft)
    {
        if (WeeklyEventManager.Instance.EventData.EventState == WeeklyEventState.Running)
        {
            this.timerText.text = TimeUtils.GetDurationText(timeLeft, 2);
            // A new coroutine starts on each timer update while the event runs.
            base.StartCoroutine(this.FitTimerText());
        }
        else
        {
            this.timerText.text = string.Empty;
        }
    }

    private IEnumerator FitTimerText()
    {
        // The width is read after waiting for the next fixed update, not in the same call that set
        // the text.
        yield return new WaitForFixedUpdate();
        Vector2 position = this.timerText.rectTransform.anchoredPosition;
        // Narrower than 56 units: the top centre sits on the bottom-centre anchor; otherwise the
        // top-right corner sits 10 units right of the bottom-right anchor. The y position is kept
        // either way.
        if (this.timerText.rectTransform.sizeDelta.x < 56f)
        {
            this.timerText.rectTransform.pivot = new Vector2(0.5f, 1f);
            this.timerText.rectTransform.anchorMin = new Vector2(0.5f, 0f);
            this.timerText.rectTransform.anchorMax = new Vector2(0.5f, 0f);
            this.timerText.rectTransform.anchoredPosition = new Vector2(0f, position.y);
        }
        else
        {
            this.timerText.rectTransform.pivot = new Vector2(1f, 1f);
            this.timerText.rectTransform.anchorMin = new Vector2(1f, 0f);
            this.timerText.rectTransform.anchorMax = new Vector2(1f, 0f);
            this.timerText.rectTransform.anchoredPosition = new Vector2(10f, position.y);
        }
    }

    public void Init()
    {
        base.Type = QuestType.WeeklyEvent;
        if (WeeklyEventManager.Instance.NeedShowRewardMenu)
        {
            base.PrepareToAnimateAsCompleted();
        }
        else
        {
            base.SetRedMark(WeeklyEventManager.Instance.NeedShowNotification);
            base.SetCompleted(false);
        }
        base.Button.onClick.AddListener(this.OnButtonClicked);
        WeeklyEventManager.Instance.NotificationUpgraded += this.OnWeeklyEventNotificationUpgraded;
    }

    public override void Unsubscribe()
    {
        WeeklyEventManager.Instance.NotificationUpgraded -= this.OnWeeklyEventNotificationUpgraded;
        base.Unsubscribe();
    }

    private void OnWeeklyEventNotificationUpgraded()
    {
        if (WeeklyEventManager.Instance.NeedShowRewardMenu)
        {
            base.PrepareToAnimateAsCompleted();
        }
        else
        {
            base.SetRedMark(WeeklyEventManager.Instance.NeedShowNotification);
            base.SetCompleted(false);
        }
    }

    private void OnButtonClicked()
    {
        base.RaiseButtonClicked();
    }
}
