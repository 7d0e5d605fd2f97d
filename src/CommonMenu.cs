/*
 * Base behaviour of the map's windows: Show and Hide switch the game object on and off, and Hide
 * then raises HideFinished. Closing is only a request: RaiseMenuClosed notifies subscribers, and
 * QuestsPanel answers it by calling Hide. Lock and Unlock switch interactable on the window's
 * child buttons, and SaveState by default reports nothing to restore.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonMenu : MonoBehaviour
{
    public event Action<CommonMenu> MenuClosed;

    public event Action<CommonMenu> HideFinished;

    protected virtual void Awake()
    {
    }

    public virtual void Show()
    {
        base.gameObject.SetActive(true);
    }

    public virtual void ShowCompleted()
    {
    }

    public virtual void Hide()
    {
        base.gameObject.SetActive(false);
        if (this.HideFinished != null)
        {
            this.HideFinished(this);
        }
    }

    public void Lock()
    {
        this.SetButtonsInteractable(false);
    }

    public void Unlock()
    {
        this.SetButtonsInteractable(true);
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive children by default, so buttons under hidden objects
    /// keep their interactable state.
    /// </summary>
    private void SetButtonsInteractable(bool interactable)
    {
        foreach (Button button in base.GetComponentsInChildren<Button>())
        {
            button.interactable = interactable;
        }
    }

    public void RaiseMenuClosed()
    {
        if (this.MenuClosed != null)
        {
            this.MenuClosed(this);
        }
    }

    public virtual void SaveState(out Action<CommonMenu> initializer, out Action<CommonMenu> actionAfterPresent, out bool stopSavingState)
    {
        initializer = null;
        actionAfterPresent = null;
        stopSavingState = false;
    }
}
