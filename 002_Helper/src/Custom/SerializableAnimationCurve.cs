using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace Custom {
    namespace Serialization {

        /// <summary>
        /// Animation curve that you can serialize
        /// </summary>
        [Serializable, Preserve]
        public class SerializableAnimationCurve {

            /// <summary>
            ///  AnimationCurve to serialize
            /// </summary>
            [NonSerialized]
            private AnimationCurve m_curve;

            /// <summary>
            /// Keys of the AnimationCurve
            /// </summary>
            private Key[] m_keys;

            /// <summary>
            /// Default constructor
            /// </summary>
            public SerializableAnimationCurve() {

                // Goes through the property setter so the serializable keys are filled from the
                // start, not only the curve.
                curve = AnimationCurve.Linear(0, 0, 1, 1);

            }

                       
            /// <summary>
            /// Get or set the animation curve
            /// </summary>
            public AnimationCurve curve {
               
                get {
                
                    // The curve field is not serialized, so after deserialization it is rebuilt
                    // once from the stored keys and then cached.
                    if (m_curve == null) {
                    
                        Keyframe[] keyframes = new Keyframe[keys.Length];

                        for (int k = 0; k < keys.Length; k++) {

                            // Only time, value and both tangents are kept; any other keyframe
                            // settings are not stored.
                            keyframes[k] = new Keyframe(keys[k].time, keys[k].value, keys[k].inTangent, keys[k].outTangent);
                        
                        }

                        m_curve = new AnimationCurve(keyframes);
                    }

                    return m_curve;
                }
                set {

                    // Keys are copied field by field into the serializable form, so later edits to
                    // the returned curve are not mirrored into them until the curve is set again.
                    m_curve = value;

                    m_keys = new Key[m_curve.keys.Length];

                    for (int k = 0; k < m_curve.keys.Length; k++) {

                        m_keys[k] = new Key();
                        m_keys[k].time = m_curve.keys[k].time;
                        m_keys[k].value = m_curve.keys[k].value;
                        m_keys[k].inTangent = m_curve.keys[k].inTangent;
                        m_keys[k].outTangent = m_curve.keys[k].outTangent;
                    }
                }

            }

            /// <summary>
            /// Stored keys of the animation curve
            /// </summary>
            public Key[] keys {
                // Exposes the stored array itself, so callers that change it also change what gets
                // serialized.
                get { return m_keys; }
            }

            /// <summary>
            /// Store the key informations
            /// </summary>
            [Serializable]
            public class Key {

                /// <summary>
                /// Get or set the time at which the key is located
                /// </summary>
                public float time { get; set; }

                /// <summary>
                /// Get or set the value at the given time
                /// </summary>
                public float value { get; set; }

                /// <summary>
                /// Get or set the incoming tangent
                /// </summary>
                public float inTangent { get; set; }

                /// <summary>
                /// Get or set the outcoming tangent
                /// </summary>
                public float outTangent { get; set; }
            }

        }

    }

}
