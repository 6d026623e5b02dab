/*
 * Panel that moves in and out through an EnterFromRightUI animation added at Awake. An invisible
 * blocker child with a NonDrawingGraphic and a transition-less Button catches clicks while the
 * panel moves. PanelsManager sets the animation parameters and calls Activate, Deactivate and
 * SetInteractable.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

using Helper.Animation;

namespace Helper.UI
{
    public class PanelItem : MonoBehaviour
    {
        private RectTransform m_blocker;
        private AnimationBase m_animation;

        void Awake()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            // Anchors from 0 to 1 stretch the blocker over the panel. Being parented last, it sits
            // above the panel's existing children.
            m_blocker = new GameObject("Blocker").AddComponent<RectTransform>();
            m_blocker.SetParent(transform);
            m_blocker.anchorMin = Vector2.zero;
            m_blocker.anchorMax = Vector2.one;
            m_blocker.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width);
            m_blocker.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.height);
            m_blocker.gameObject.AddComponent<NonDrawingGraphic>();
            Button button = m_blocker.gameObject.AddComponent<Button>();
            button.transition = Selectable.Transition.None;
            m_blocker.gameObject.SetActive(false);

            m_animation = gameObject.AddComponent<EnterFromRightUI>();
        }

        public void SetAnimationParameters(Hashtable hastable)
        {
            m_animation.Initialize(hastable);
        }

        /// <summary>
        /// Passing false shows the blocker and passing true hides it.
        /// </summary>
        public void SetInteractable(bool value)
        {
            m_blocker.gameObject.SetActive(!value);
        }

        public void Activate()
        {
            Activate(null);
        }

        /// <summary>
        /// The blocker-hiding step is combined after the caller's callback, so the caller runs
        /// first while input is still blocked. A null callback simply becomes that step. Progress
        /// is reset so the panel always enters from its start.
        /// </summary>
        public void Activate(System.Action callback)
        {
            gameObject.SetActive(true);
            m_blocker.gameObject.SetActive(true);

            callback += () =>
            {
                m_blocker.gameObject.SetActive(false);
            };

            m_animation.ResetProgress();
            m_animation.Play(callback);
        }

        public void Deactivate()
        {
            Deactivate(null);
        }

        /// <summary>
        /// The object is hidden only when the rewind ends, after the caller's callback has run.
        /// </summary>
        public void Deactivate(System.Action callback)
        {
            m_blocker.gameObject.SetActive(true);

            callback += () =>
            {
                gameObject.SetActive(false);
            };

            m_animation.Rewind(callback);
        }
    }
}
