/*
 * Stacks the active Reorderable children from top to bottom and animates each one into place
 * whenever any of them is shown or hidden.
 */
using UnityEngine;
using System.Collections;

using Helper.Animation;

namespace Helper.UI
{
    public class ReorderablesManager : MonoBehaviour
    {
        private Reorderable[] m_items;
        private Hashtable m_hastable;

        public float translationDuration = .2f;
        public AnimationCurve translationCurve = AnimationCurve.Linear(0, 0, 1, 1);

        void Awake()
        {
            // Only children that are active at Awake are collected, and the set is fixed after
            // that.
            m_items = GetComponentsInChildren<Reorderable>();
            for(int i = 0; i < m_items.Length; i++)
            {
                m_items[i].OnChange += OnItemChange;
            }
            m_hastable = new Hashtable();
            m_hastable.Add("Duration", translationDuration);
            m_hastable.Add("Curve", translationCurve);
            m_hastable.Add("Target", Vector2.zero);
        }

        /// <summary>
        /// Each active item moves to y equal to minus the total height of the active items above
        /// it. Hidden items are skipped and add no height. Example: active heights 40 and 60 around
        /// a hidden item give y values of 0 and -40. Every active item replays its move, even when
        /// it is already in place.
        /// </summary>
        private void OnItemChange()
        {
            float currentY = 0;

            for (int i = 0; i < m_items.Length; i++)
            {
                if (m_items[i].active)
                {
                    m_hastable["Target"] = new Vector2(m_items[i].rectTransform.anchoredPosition.x, -currentY);
                    m_items[i].moveTo.Initialize(m_hastable);
                    m_items[i].moveTo.ResetAll();
                    m_items[i].moveTo.Play();

                    currentY += m_items[i].rectTransform.rect.height;
                }
            }
        }
    }
}
