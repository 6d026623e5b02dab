/*
 * Classic sliding background: the exit rewinds from the target back to the origin on the right and
 * the entry plays back from there, so backgrounds leave and arrive on the same side.
 */
using UnityEngine;
using Helper.Utilities;

namespace FictionEngine.Template.Classic.BackgroundAnimations
{
    #region SlideRightRight

    //Classic swipe
    [RequireComponent(typeof(RectTransform))]
    public class SlideRightRight : Slide
    {
        #region References
        private RectTransform m_parent;
        #endregion

        #region Classes methods
        protected override void Awake()
        {
            base.Awake();

            m_parent = transform.parent.GetComponent<RectTransform>();
            type = Type.Classic;
        }

        public override void Set(Object start)
        {
            base.Set(start);

            target = rectTransform.anchoredPosition;
            origin = startOutsideScreen ? target + Vector2.right * (rectTransform.rect.width + m_parent.rect.width) * 0.5f : target + Vector2.right * (rectTransform.rect.width - m_parent.rect.width) * 0.5f;
            // A None start sits at the origin, matching the progress of 0 that Set leaves for
            // None; any other start sits at the target, matching progress 1.
            rectTransform.anchoredPosition = (start.name == "None") ? origin : target;
        }
        #endregion
    }
    #endregion
}
