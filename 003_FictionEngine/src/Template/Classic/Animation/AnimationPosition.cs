/*
 * Base for animations that move a RectTransform. Play reads a Vector2 target from its first
 * argument before starting the shared progress animation, and subclasses set the origin and
 * interpolate between the two points.
 */
using UnityEngine;

namespace FictionEngine.Template.Classic.Animation
{
    #region AnimationPosition

    [RequireComponent(typeof(RectTransform))]
    public abstract class AnimationPosition : AnimationBase
    {
        private RectTransform m_rectTransform;
        public RectTransform rectTransform { get { return m_rectTransform; } }

        protected Vector2 origin { get; set; }
        protected Vector2 target { get; set; }

        protected override void Awake()
        {
            base.Awake();

            m_rectTransform = GetComponent<RectTransform>();
        }

        #region Class methods
        public override void Play(params object[] objs)
        {
            // With no arguments nothing starts and the previous target is kept.
            if (objs.Length == 0)
            {
                return;
            }

            try
            {
                target = (Vector2)objs[0];
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogWarning(e.Message);
                return;
            }

            base.Play(objs);
        }
        #endregion
    }
    #endregion
}
