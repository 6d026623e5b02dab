/*
 * Cumulative sliding background: the exit keeps moving past the target, away from the origin, and
 * the entry restarts from the origin on the right, so backgrounds pass through in one direction.
 */
using UnityEngine;
using Helper.Utilities;

namespace FictionEngine.Template.Classic.BackgroundAnimations
{
    #region SlideRightLeft

    //Cumulative swipes
    public class SlideRightLeft : Slide
    {
        #region References
        private RectTransform m_parent;
        #endregion

        #region Classes methods
        protected override void Awake()
        {
            base.Awake();

            m_parent = transform.parent.GetComponent<RectTransform>();
            type = Type.Cumulate;
        }

        public override void Set(Object start)
        {
            base.Set(start);

            target = rectTransform.anchoredPosition;
            // The origin lies to the right of the target; for a rect 1200 wide in a parent 800
            // wide the offset is 1000 with startOutsideScreen and 200 without.
            origin = startOutsideScreen ? target + Vector2.right * (rectTransform.rect.width + m_parent.rect.width) * 0.5f : target + Vector2.right * (rectTransform.rect.width - m_parent.rect.width) * 0.5f;
            rectTransform.anchoredPosition = (start.name == "None") ? origin : target;
        }
        #endregion
    }
    #endregion
}
