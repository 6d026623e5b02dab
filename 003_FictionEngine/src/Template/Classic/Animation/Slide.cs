/*
 * Slides the RectTransform from wherever it is when Play is called to the Vector2 target, setting
 * the anchored position every frame from the curved progress.
 */
using UnityEngine;

namespace FictionEngine.Template.Classic.Animation
{
    #region Slide

    [RequireComponent(typeof(RectTransform))]
    public class Slide : AnimationPosition
    {
        #region Class methods
        public override void Play(params object[] objs)
        {
            SetProgress(0);
            base.Play(objs);

            // Origin is captured after progress was reset to 0, so the move restarts from the
            // current position.
            origin = rectTransform.anchoredPosition;
        }
        #endregion

        #region Events
        protected override void Update()
        {
            base.Update();

            rectTransform.anchoredPosition = Vector2.Lerp(origin, target, progress);
        }
        #endregion
    }
    #endregion
}
