/*
 * A menu that hands subclasses its serialized fullscreen close button's click event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WindowMenu : CommonMenu
{
    [SerializeField]
    private Button fullscreenCloseButton;

    protected UnityEvent FullscreenCloseButtonClicked
    {
        get { return this.fullscreenCloseButton.onClick; }
    }
}
