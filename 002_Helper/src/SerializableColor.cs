using System;
using UnityEngine;
using UnityEngine.Scripting;

namespace Helper {
    namespace Serialization {

        /// <summary>
        /// Color that you can serialize
        /// </summary>
        [Serializable, Preserve]
        public class SerializableColor {

            /// <summary>
            /// Color to serialize
            /// </summary>
            [NonSerialized]
            private Color m_color;

            /// <summary>
            /// Red value
            /// </summary>
            private float m_r;
        
            /// <summary>
            /// Green value
            /// </summary>
            private float m_g;

            /// <summary>
            /// Blue value
            /// </summary>
            private float m_b;

            /// <summary>
            /// Transparency value
            /// </summary>
            private float m_a;

            /// <summary>
            /// Empty constructor
            /// </summary>
            public SerializableColor() {

                // The default colour has all channels zero, which the getter treats as not yet
                // built.
                m_color = new Color();
            }

            /// <summary>
            /// Get or set the color
            /// </summary>
            public Color color {

                get { 
                
                    // The colour is not serialized, so an all-zero colour is rebuilt from the
                    // stored channel values on read.
                    if (m_color == new Color())
                            
                        m_color = new Color(m_r, m_g, m_b, m_a);

                    return m_color; 
                
                }
                set {

                    // Each channel is stored separately so it survives serialization.
                    m_color = value;

                    m_r = m_color.r;
                    m_g = m_color.g;
                    m_b = m_color.b;
                    m_a = m_color.a;
                }
            }
        }

    }

}
