/*
 * Switches between PanelItem children and allows only one switch at a time. Moving to a higher
 * index blocks the current panel, animates the new one in, then hides the old one. Moving to a
 * lower index shows the target, rewinds the current panel out, then unblocks the target. m_current
 * and m_isPlaying are updated only in the animation callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

using Helper.Animation;

namespace Helper.UI
{
    public class PanelsManager : MonoBehaviour
    {
        [Header("Animation Settings")]
        public float duration = .3f;
        public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);

        private PanelItem[] m_items;
        private int m_current;
        private bool m_isPlaying = false;

        void Awake()
        {
            m_items = GetComponentsInChildren<PanelItem>();
        }

        void Start()
        {
            // All panels share one parameter table holding Duration and Curve, and only the first
            // panel starts visible.
            Hashtable hastable = new Hashtable();
            hastable.Add("Duration", duration);
            hastable.Add("Curve", curve);

            for (int i = 0; i < m_items.Length; i++)
            {
                m_items[i].SetAnimationParameters(hastable);
                m_items[i].gameObject.SetActive(i == 0);
            }

            m_current = 0;
        }

        public void ActivatePanel(int index)
        {
            // Requests for the current panel or an out-of-range index, or made during a running
            // switch, are dropped rather than queued.
            if (index == m_current || index < 0 || index >= m_items.Length)
                return;

            if (m_isPlaying)
                return;
            m_isPlaying = true;

            if (index > m_current)
            {
                m_items[m_current].SetInteractable(false);
                m_items[index].Activate(() =>
                {
                    // m_current still names the old panel here, so it must be hidden before
                    // m_current is updated.
                    m_items[m_current].gameObject.SetActive(false);
                    m_current = index;
                    m_isPlaying = false;
                });
            }
            else
            {
                m_items[index].gameObject.SetActive(true);
                m_items[m_current].Deactivate(() =>
                {
                    m_items[index].SetInteractable(true);
                    m_current = index;
                    m_isPlaying = false;
                });
            }
        }

        /// <summary>
        /// Matches on the GameObject name; the first match wins, and no match does nothing.
        /// </summary>
        public void ActivatePanel(string name)
        {
            for (int i = 0; i < m_items.Length; i++)
            {
                if (m_items[i].name == name)
                {
                    ActivatePanel(i);
                    return;
                }
            }
        }
    }
}
