using UnityEngine;
using UnityEngine.UI;

public static class Disabler
{
    /// <summary>
    /// Greys or restores every graphic under the element.
    /// </summary>
    public static void SetUIElementGrayscale(Transform element, bool grayscale, object options)
    {
        foreach (Graphic graphic in element.GetComponentsInChildren<Graphic>())
        {
            graphic.color = grayscale ? Color.gray : Color.white;
        }
    }
}
