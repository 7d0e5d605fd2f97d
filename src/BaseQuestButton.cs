using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A quest button of the map: the button, a red-mark badge, a completed image and a balloon with
/// the quest's name.
/// </summary>
public class BaseQuestButton : MonoBehaviour
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private Image redMark;

    [SerializeField]
    private Image completed;

    [SerializeField]
    private TextV2 balloonText;

    public event Action<BaseQuestButton> ButtonClicked;

    public Button Button
    {
        get { return this.button; }
    }

    public QuestType Type { get; protected set; }

    protected virtual void Awake()
    {
        // The badge and the completed image stay hidden until the quest's state is shown.
        this.SetRedMark(false);
        this.completed.gameObject.SetActive(false);
    }

    protected virtual void OnDestroy()
    {
        this.Unsubscribe();
    }

    protected void SetBalloonText()
    {
        this.balloonText.text = LocalizationManager.Instance.Get("quest." + this.Type + ".name");
    }

    protected void SetRedMark(bool isActive)
    {
        this.redMark.gameObject.SetActive(isActive);
    }

    public virtual void SetCompleted(bool isCompleted)
    {
        this.completed.gameObject.SetActive(isCompleted);
    }

    public void PrepareToAnimateAsCompleted()
    {
        this.SetRedMark(true);
        this.SetCompleted(true);
    }

    protected void RaiseButtonClicked()
    {
        if (this.ButtonClicked != null)
        {
            this.ButtonClicked(this);
        }
    }

    public virtual void Unsubscribe()
    {
        this.button.onClick.RemoveAllListeners();
    }
}
