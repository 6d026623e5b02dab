using UnityEngine;

namespace Helper {
    namespace Animation {

        /// <summary>
        /// Animation that make a UI element enter from the right edge of the parent
        /// </summary>
        [RequireComponent(typeof(RectTransform))]
        public class EnterFromRightUI : AnimationBase {

            /// <summary>
            /// Start position
            /// </summary>
            private Vector2 m_origin = Vector2.zero;

            /// <summary>
            /// Target postion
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

                // The position placed in the editor becomes the destination, and the element is
                // moved off to the right before playing.
                m_target = m_rectTransform.anchoredPosition;

                RectTransform parentRectTransform = m_rectTransform.parent.GetComponent<RectTransform>();

                // Width of the parent plus the pivot share of the element width: with a parent 800
                // wide, an element 200 wide and pivot 0.5, x is 900.
                m_origin = new Vector2(parentRectTransform.rect.width + (m_rectTransform.pivot.x * m_rectTransform.rect.width),

                                        m_rectTransform.anchoredPosition.y);

                // Moved at once so the element does not show at its final place before the
                // animation starts.
                m_rectTransform.anchoredPosition = m_origin;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                m_rectTransform.anchoredPosition = Vector2.Lerp(m_origin, m_target, progress);
            }
        }

    }

}
