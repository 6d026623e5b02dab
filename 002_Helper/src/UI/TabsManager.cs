/*
 * Shows one tab's content at a time, with an animated switch. Select records the target, swaps the
 * button states and runs AnimationBase.Transition between the two tabs' animations, ignoring
 * further Select calls until it ends. OnTransition then hides the old content, shows the new one
 * and makes the target current. InstantSelect does the same switch without a transition. An index
 * of -1 means no tab is shown.
 */
using UnityEngine;
using UnityEngine.Events;

using Helper.Animation;

namespace Helper.UI
{
    public class TabsManager : MonoBehaviour
    {
        public int start;
        public bool reorganizeTabs;
        public Tab[] tabs;

        private int m_current;
        public int current
        {
            get
            {
                return m_current;
            }
        }
        private bool m_onTransition;
        private int m_to;

        void Awake()
        {
            // A start of -1 leaves every content hidden; any other value must be a valid index
            // whose tab has an animation.
            m_current = start;
            for (int i = 0; i < tabs.Length; i++)
            {
                tabs[i].content.SetActive(false);
            }

            if (start != -1)
            {
                tabs[start].content.SetActive(true);
                tabs[start].Select();
                tabs[start].animation.Play();
            }
        }

        public void Select(int index)
        {
            Select(index, null);
        }

        public void Select(int index, System.Action onTransition)
        {
            if (m_current == index || m_onTransition)
                return;

            // With no tab shown there is nothing to rewind, so the tab shows at once.
            if (m_current == -1)
            {
                InstantSelect(index);
                if (onTransition != null)
                    onTransition();
                return;
            }

            m_to = index;
            tabs[m_current].Deselect();
            tabs[m_to].Select();
            // The caller's callback was combined first, so it runs before OnTransition, while
            // current still names the old tab.
            onTransition += OnTransition;
            AnimationBase.Transition(tabs[m_current].animation, tabs[m_to].animation, onTransition);

            m_onTransition = true;

            // Moving the button to the last sibling draws it above the other tab buttons.
            if (reorganizeTabs && tabs[index].button != null)
            {
                tabs[index].button.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// The old content stays visible throughout the animation; the new content appears only
        /// here, at the end.
        /// </summary>
        private void OnTransition()
        {
            m_onTransition = false;
            tabs[m_current].content.SetActive(false);
            tabs[m_to].content.SetActive(true);

            m_current = m_to;
        }

        /// <summary>
        /// Switches without a transition and drops one in progress.
        /// </summary>
        public void InstantSelect(int index)
        {
            if (m_current == index)
                return;

            // A rewind with no callback replaces the running transition's end.
            if (m_onTransition)
            {
                m_onTransition = false;
                tabs[m_current].animation.Rewind();
            }

            if (m_current != -1)
            {
                tabs[m_current].Deselect();
                tabs[m_current].animation.ResetProgress();
                tabs[m_current].content.SetActive(false);
            }

            // Progress is reset before playing so the new tab always animates from its start.
            tabs[index].Select();
            tabs[index].content.SetActive(true);
            tabs[index].animation.ResetProgress();
            tabs[index].animation.Play();

            m_current = index;

            if (reorganizeTabs && tabs[index].button != null)
            {
                tabs[index].button.transform.SetAsLastSibling();
            }
        }
    }
}
