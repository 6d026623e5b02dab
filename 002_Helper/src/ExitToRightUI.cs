using UnityEngine;

namespace Helper {
    namespace Animation {

        /// <summary>
        /// Animation that make a UI element exit by the right edge of the parent
        /// </summary>
        [RequireComponent(typeof(RectTransform))]
        public class ExitToRightUI : AnimationBase {

            /// <summary>
            /// Start position
            /// </summary>
            private Vector2 m_origin = Vector2.zero;

            /// <summary>
            /// Target position
            /// </summary>
            private Vector2 m_target = Vector2.zero;

            /// <summary>
            /// RectTransform
            /// </summary>
            private RectTransform m_rectTransform = null;

            /// <summary>
            /// Called once
            /// </summary>
            protected override void Awake() {

                base.Awake();

                m_rectTransform = GetComponent<RectTransform>();
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // The current position is the start, and the off-screen spot to the right is the
                // end.
                m_origin = m_rectTransform.anchoredPosition;

                RectTransform parentRectTransform = m_rectTransform.parent.GetComponent<RectTransform>();

                // Same off-screen x as the entry animation: parent width plus the pivot share of
                // the element width, keeping the current y.
                m_target = new Vector2(parentRectTransform.rect.width + (m_rectTransform.pivot.x * m_rectTransform.rect.width),
                            
                                        m_rectTransform.anchoredPosition.y);
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                // Unclamped, so a curve that goes beyond 1 carries the element past the off-screen
                // target.
                m_rectTransform.anchoredPosition = Vector2.LerpUnclamped(m_origin, m_target, progress);
            }
        }

    }

}
