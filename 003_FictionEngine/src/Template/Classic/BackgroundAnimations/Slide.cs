/*
 * Background transition that moves the rect between an origin and a target, both set by subclasses
 * in Set. Initialize additionally reads, from slide-specific data, whether the slide starts fully
 * outside the screen. At the midpoint the shown sprite is replaced, or in object mode the new copy
 * is built before the old one is destroyed.
 */
using UnityEngine;
using Helper.Utilities;

namespace FictionEngine.Template.Classic.BackgroundAnimations
{
    #region Slide

    public abstract class Slide : BackgroundAnimation
    {
        private bool m_startOutsideScreen;

        public bool startOutsideScreen { get { return m_startOutsideScreen; } }

        #region References
        protected Vector2 origin { get; set; }
        protected Vector2 target { get; set; }
        #endregion

        #region Classes methods
        public override void Initialize(FictionEngine.Adjustable.BackgroundAnimationData data)
        {
            base.Initialize(data);

            try
            {
                // Data of another type logs an error; the speed and curve already set by the base
                // are kept.
                FictionEngine.Adjustable.BackgroundSlideData backgroundData = (FictionEngine.Adjustable.BackgroundSlideData)data;
                m_startOutsideScreen = backgroundData.startOutsideScreen;

            }
            catch (System.InvalidCastException e)
            {
                Debug.LogError(e.Message);
                return;
            }
        }

        protected override void Update()
        {
            base.Update();

            // LerpUnclamped lets progress above 1 during a Cumulate exit carry the rect past the
            // target: at 1.5 it sits half the origin-to-target distance beyond it.
            rectTransform.anchoredPosition = Vector2.LerpUnclamped(origin, target, progress);
        }

        protected override void OnSwitch()
        {
            base.OnSwitch();

            //Destroy last
            if (spriteMode)
            {
                image.sprite = (Sprite)to;
            }
            else
            {
                GameObject copy = Instantiate((GameObject)to);
                RectTransform rect = copy.GetComponent<RectTransform>();

                rect.SetParent(rectTransform);
                rect.anchoredPosition3D = Vector3.zero;
                rect.localScale = Vector3.one;

                Destroy(lastGo);
                lastGo = copy; //Last gameObject reference.
            }
        }
        #endregion
    }
    #endregion
}
