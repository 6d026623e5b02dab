using UnityEngine;
using System.Collections.Generic;

namespace FictionEngine.Template.Classic
{
    // Container of GraphicFeedback, consider like a big feedback by itself

    public class FeedbacksContainer : MonoBehaviour
    {

        // Container of GraphicFeedback
        private List<RectTransform> m_feedbacks;
        private RectTransform m_rectTransform;

        // Sets references
        private void Awake()
        {

            m_rectTransform = GetComponent<RectTransform>();
            m_feedbacks = new List<RectTransform>();

        }

        /// <summary>
        /// Add a new GraphicFeedback to the container.
        /// </summary>
        public void Add(GameObject feedback)
        {

            RectTransform t = feedback.GetComponent<RectTransform>();
            t.SetParent(m_rectTransform);
            t.anchoredPosition3D = Vector3.zero;
            t.localScale = Vector3.one;
            // Feedbacks are stretched to the container's width at the moment they are added.
            t.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, m_rectTransform.rect.width);
            m_feedbacks.Add(t);

        }

        /// <summary>
        /// Get the height of the container (height of all the feedbacks).
        /// </summary>
        public int GetHeight()
        {

            int height = 0;
            for (int i = 0; i < m_feedbacks.Count; i++)
            {

                // Only active feedbacks count, and each height is truncated to an int.
                if (m_feedbacks[i].gameObject.activeSelf)
                {

                    height += (int)m_feedbacks[i].rect.height;

                }

            }
            return height;

        }

    }

}
