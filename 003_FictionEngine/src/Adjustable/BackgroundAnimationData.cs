/*
 * Serializable background animation settings, a duration and a curve, tied to BackgroundAnimation
 * through CustomData; BackgroundSlideData extends it.
 */
using System;
using Custom.Serialization;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    [CustomData(typeof(BackgroundAnimation))]
    [Serializable]
    public class BackgroundAnimationData : AdjustableObjectData
    {
        /// <summary> The duration. </summary>
        public float duration { get; set; }
        /// <summary> The animation's curve. </summary>
        public SerializableAnimationCurve curve { get; set; }

        public BackgroundAnimationData()
        {
            // A new instance never has a null curve.
            curve = new SerializableAnimationCurve();
        }
    }
}
