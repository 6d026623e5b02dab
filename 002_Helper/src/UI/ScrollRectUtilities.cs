/*
 * Provides ResetValue, which puts the content of the ScrollRect on the same object back at
 * anchored position (0, 0).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Helper.UI
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectUtilities : MonoBehaviour
    {
        private ScrollRect m_scrollRect;

        void Awake()
        {
            m_scrollRect = GetComponent<ScrollRect>();
        }

        public void ResetValue()
        {
            m_scrollRect.content.anchoredPosition = Vector2.zero;
        }
    }
}
