using UnityEngine;

namespace Helper {
    namespace Animation {

        /// <summary>
        /// Animation that draw a circle
        /// </summary>
        public class CircleMotionUI : AnimationBase {
        
            /// <summary>
            /// From where it starts
            /// </summary>
            public enum StartAt { Right, Up, Left, Bottom }

            /// <summary>
            /// Direction of the Motion
            /// </summary>
            public enum Direction { Clockwise, Anti_Clockwise }

            /// <summary>
            /// The circle radius
            /// </summary>
            [SerializeField]
            private float m_radius = 0.0f;

            /// <summary>
            /// The motion point of origin
            /// </summary>
            [SerializeField]
            private StartAt m_startAt = StartAt.Right;

            /// <summary>
            /// Direction of animation
            /// </summary>
            [SerializeField]
            private Direction m_direction = Direction.Clockwise;

            /// <summary>
            /// The component rect transform
            /// </summary>
            private RectTransform m_rectTransform = null;

            /// <summary>
            /// The starting angle
            /// </summary>
            private float m_origin = 0;

            /// <summary>
            /// Whether the motion is clockwise or not
            /// </summary>
            private int m_multiplicator = 0;

            /// <summary>
            /// Called once
            /// </summary>
            protected override void Awake() {

                base.Awake();

                // There is no required component attribute here, so this relies on the object
                // already having a RectTransform.
                m_rectTransform = GetComponent<RectTransform>();
            }

            /// <summary>
            /// When you need to update animation values, like original values
            /// </summary>
            protected override void SetValues() {

                base.SetValues();

                // Start angles are in radians measured from the right: Right 0, Up pi/2, Left pi,
                // Bottom 3pi/2.
                m_origin = 0.0f;

                switch (m_startAt) {
                    case StartAt.Up: m_origin = Mathf.PI / 2; break;
                    case StartAt.Left: m_origin = Mathf.PI; break;
                    case StartAt.Bottom: m_origin = (3.0f / 2.0f) * Mathf.PI; break;
                }

                // A factor of 1 increases the angle and -1 reverses it; which one looks clockwise
                // depends on the axis orientation.
                m_multiplicator = m_direction == Direction.Clockwise ? 1 : -1;

            }

            /// <summary>
            /// Called once per frame if the behaviour is enabled
            /// </summary>
            protected override void Update() {

                base.Update();

                Vector2 point = Vector2.zero;

                // One full turn is 2pi over progress 0 to 1; at progress 0.25 from Right with a
                // positive factor, the angle is pi/2, giving (0, radius).
                point.x = Mathf.Cos(m_origin + Mathf.PI * 2 * progress * m_multiplicator) * m_radius;
                point.y = Mathf.Sin(m_origin + Mathf.PI * 2 * progress * m_multiplicator) * m_radius;

                // The position is set relative to the anchor, so the circle is centred on the
                // anchor point, not on the starting position.
                m_rectTransform.anchoredPosition = point;
            }
        }

    }

}
