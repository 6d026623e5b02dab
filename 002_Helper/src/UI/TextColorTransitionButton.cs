/*
 * Tints the first Text under the button for the normal, highlighted and pressed states from
 * pointer events. Hover and press are tracked separately so the right colour comes back. Example:
 * press, drag out, come back in and release. Leaving shows normal, coming back shows pressed, and
 * the release shows highlighted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace Helper.UI
{
    [RequireComponent(typeof(Button))]
    public class TextColorTransitionButton : EventTrigger
    {
        public Color normal;
        public Color highlighted;
        public Color pressed;

        private Text m_text;

        private bool m_highlighted;
        private bool m_pressed;

        private void Awake()
        {
            // The lookup includes this object itself. With no Text found, the flags are still
            // tracked.
            m_text = GetComponentInChildren<Text>();
            if (m_text != null)
                m_text.color = normal;
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            if(m_text != null)
            {
                if(m_pressed)
                    m_text.color = pressed;
                else
                    m_text.color = highlighted;
            }
            m_highlighted = true;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (m_text != null)
                m_text.color = pressed;
            m_pressed = true;
        }

        /// <summary>
        /// On release, the colour depends on whether the pointer is still over the button.
        /// </summary>
        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (m_text != null)
            {
                if(m_highlighted)
                    m_text.color = highlighted;
                else
                    m_text.color = normal;
            }
            m_pressed = false;
        }

        /// <summary>
        /// Leaving always shows normal, even while the button is pressed.
        /// </summary>
        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            if (m_text != null)
                m_text.color = normal;
            m_highlighted = false;
        }
    }
}
