using UnityEngine;
using System.Collections;

namespace Helper {

    namespace Animation {

        /// <summary>
        /// Animation that fade a CanvasGroup
        /// </summary>
        [RequireComponent(typeof(CanvasGroup))]
        public class CanvasFade : AnimationBase {

            /// <summary>
            /// Original alpha
            /// </summary>
            private float m_origin = 0.0f;

            /// <summary>
            /// Target alpha
            /// </summary>
            [Range(0, 1), SerializeField]
            private float m_target = 0.0f;

            /// <summary>
            /// The CanvasGroup to fade
            /// </summary>
            private CanvasGroup m_canvasGroup = null;

            /// <summary>
            /// Called once
            /// </summary>
            protected override void Awake() {

                base.Awake();

                // Cached once; the CanvasGroup is guaranteed by the required component attribute.
                m_canvasGroup = GetComponent<CanvasGroup>();
            }

            /// <summary>
            /// Initialize the animation with a Hastable
            /// </summary>
            /// <param name="hastable">The hastable</param>
            public override void Initialize(Hashtable hastable) {

                base.Initialize(hastable);

                // The target must be boxed as a float to be cast.
                if (hastable.Contains("Target"))

                    m_target = (float)hastable["Target"];
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // The origin is the alpha at the time values are set, so fading again after
                // ResetAll starts from the current alpha.
                m_origin = m_canvasGroup.alpha;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                // Lerp clamps the progress, so a curve that goes past 0 or 1 does not push the
                // alpha outside the two end values.
                m_canvasGroup.alpha = Mathf.Lerp(m_origin, m_target, progress);
            }
        }

    }

}
