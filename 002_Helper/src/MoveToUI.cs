using UnityEngine;
using System.Collections;

namespace Helper {

    namespace Animation {

        /// <summary>
        /// Animation that make an UI element move to a target position
        /// </summary>
        [RequireComponent(typeof(RectTransform))]
        public class MoveToUI : AnimationBase {

            /// <summary>
            /// Start position
            /// </summary>
            private Vector2 m_origin = Vector2.zero;

            /// <summary>
            /// Target position
            /// </summary>
            [SerializeField]
            private Vector2 m_target = Vector2.zero;

            /// <summary>
            /// The RectTransform component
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
            /// Initialize the animation with a Hastable
            /// </summary>
            /// <param name="hastable">The hastable</param>
            public override void Initialize(Hashtable hastable) {

                base.Initialize(hastable);

                // The target must be boxed as a Vector2 to be cast.
                if (hastable.Contains("Target"))

                    m_target = (Vector2)hastable["Target"];
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // The start position is read when values are set, so calling ResetAll again moves
                // from wherever the element is then.
                m_origin = m_rectTransform.anchoredPosition;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                // Unclamped, so curve values beyond 0 to 1 overshoot the start or target
                // positions.
                m_rectTransform.anchoredPosition = Vector2.LerpUnclamped(m_origin, m_target, progress);
            }
        }

    }

}
