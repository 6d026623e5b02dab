using UnityEngine;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic.Animation
{
    // Pop animation that simulate a slide up to set the final state

    [RequireComponent(typeof(RectTransform))]
    public class SlideUp : AnimationPop
    {

        private RectTransform m_rectTransform;
        private Vector2 m_start;
        private Vector2 m_origin;
        private Vector2 m_target;

        // Sets references
        protected override void Awake()
        {

            base.Awake();
            m_rectTransform = GetComponent<RectTransform>();

        }

        // Initialize datas
        protected override void Start()
        {

            base.Start();
            // The resting position is captured once here; Play always returns to it, so moving the
            // object after Start changes no target.
            m_start = m_rectTransform.anchoredPosition;
            // Rewinding plays the same curve backwards, so hiding mirrors the slide up.
            inverseCurveOnRewind = true;

        }

        // Method called to launch the animation
        public override void Play(params object[] objs)
        {

            // Starts just below the parent's bottom edge, one full height down, and slides back to
            // the anchored position recorded in Start.
            m_origin = new Vector2(m_rectTransform.anchoredPosition.x, -m_rectTransform.rect.height);
            m_target = m_start;
            base.Play(objs);

        }

        // Method called at each update if the animation is playing
        protected override void Update()
        {

            base.Update();
            m_rectTransform.anchoredPosition = Vector2.Lerp(m_origin, m_target, progress);

        }

    }

}
