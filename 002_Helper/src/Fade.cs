using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Helper {

    namespace Animation {

        /// <summary>
        /// Animation that fade an Image
        /// </summary>
        [RequireComponent(typeof(Image))]
        public class Fade : AnimationBase {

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
            /// The Image to fade
            /// </summary>
            private Image m_image = null;

            /// <summary>
            /// Called once
            /// </summary>
            protected override void Awake() {

                base.Awake();

                // Cached once; the Image is guaranteed by the required component attribute.
                m_image = GetComponent<Image>();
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

                // Only the alpha of the colour at the time values are set is stored; the RGB
                // channels are kept from the current colour on each frame.
                m_origin = m_image.color.a;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();
                // The colour is a struct, so it is copied, changed and assigned back; changing the
                // alpha in place would not reach the Image.
                var color = m_image.color;
                color.a = Mathf.Lerp(m_origin, m_target, progress);
                m_image.color = color;
            }
        }

    }

}
