// Stand-in for the engine's UnityEngine.UI: Graphic, Text, Image, Selectable, Button and ColorBlock.
// Nothing is drawn; the host reads their state.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public enum FillMethod
        {
            Horizontal
        }

        public Sprite sprite;
        public Type type = Type.Simple;
        public FillMethod fillMethod;
        public bool fillClockwise;

        [SerializeField]
        private float _fillAmount = 1f;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click counts only on an interactable button that is active and enabled.
        public void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so a click from any pointer button counts here, while Unity's
            // Button reacts only to the left button.
            if (!interactable || !isActiveAndEnabled)
            {
                return;
            }
            onClick.Invoke();
        }
    }
}
