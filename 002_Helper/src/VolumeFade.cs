using UnityEngine;

namespace Helper {
    namespace Animation {

        /// <summary>
        /// Animation that fade the Volume of an AudioSource
        /// </summary>
        [RequireComponent(typeof(AudioSource))]
        public class VolumeFade : AnimationBase {

            /// <summary>
            /// Start volume
            /// </summary>
            private float m_origin = 0.0f;

            /// <summary>
            /// Target volume
            /// </summary>
            [Range(0, 1), SerializeField]
            private float m_target = 0.0f;

            /// <summary>
            /// Reference to the source
            /// </summary>
            private AudioSource m_source = null;

            /// <summary>
            /// Called once
            /// </summary>
            protected override void Awake() {

                base.Awake();

                m_source = GetComponent<AudioSource>();
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // The current volume at the time values are set is the starting point of the fade.
                m_origin = m_source.volume;
            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                // Lerp clamps progress, keeping the volume between the start volume and the
                // target.
                m_source.volume = Mathf.Lerp(m_origin, m_target, progress);
            }
        }

    }

}
