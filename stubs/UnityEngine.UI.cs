// Stand-in for the Unity engine's UI, events and event system (not rebuilt): only what this project
// calls. A tap is Button.OnPointerClick; drawing and layout are the renderer's and are not here.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            this.listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in this.listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)this.transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        /// <summary>Sizing to the sprite is the renderer's; the placeholder art has no size.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public Image image;

        public bool interactable = true;

        public SpriteState spriteState;

        public UnityEvent onClick = new UnityEvent();

        /// <summary>A tap: onClick runs only when the button is active and interactable.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (this.gameObject.activeInHierarchy && this.interactable)
            {
                this.onClick.Invoke();
            }
        }
    }
}
