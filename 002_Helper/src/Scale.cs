using UnityEngine;
using System.Collections;

namespace Helper {

    namespace Animation {

        /// <summary>
        /// Animation that scale a game object
        /// </summary>
        public class Scale : AnimationBase {

            /// <summary>
            /// Original Scale
            /// </summary>
            private Vector3 m_origin = Vector3.zero;

            /// <summary>
            /// Target scale
            /// </summary>
            [SerializeField]
            private Vector3 m_target = Vector3.zero;

            /// <summary>
            /// Initialize the animation with a Hastable
            /// </summary>
            /// <param name="hastable">The hastable</param>
            public override void Initialize(Hashtable hastable) {

                base.Initialize(hastable);

                // The target must be boxed as a Vector3; the serialized default of zero scales the
                // object down to nothing.
                if (hastable.Contains("Target"))

                    m_target = (Vector3)hastable["Target"];
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // Local scale, so the result is still multiplied by the scale of the parent.
                m_origin = transform.localScale;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                // Lerp clamps progress, so curves that overshoot do not scale past the two end
                // values.
                transform.localScale = Vector3.Lerp(m_origin, m_target, progress);
            }

        }

    }

}
