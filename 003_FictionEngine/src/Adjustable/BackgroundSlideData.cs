using System;
using FictionEngine.Template.Classic.BackgroundAnimations;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Slides the background to the right, from left to right.
    /// </summary>
    [CustomData(typeof(Slide))]
    [Serializable]
    public class BackgroundSlideData : BackgroundAnimationData
    {
        /// <summary>
        /// Should the background start outside of the screen ?
        /// </summary>
        public bool startOutsideScreen { get; set; }
    }
}
