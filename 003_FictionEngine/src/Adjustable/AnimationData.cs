using System;
using Custom.Serialization;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Base data for adjustable objects that play a timed animation along a curve.
    /// </summary>
    [Serializable]
    public class AnimationData : AdjustableObjectData
    {
        /// <summary> The type. </summary>
        public Type animation { get; set; }
        /// <summary> The duration. </summary>
        public float duration { get; set; }
        /// <summary> The animation curve. </summary>
        public SerializableAnimationCurve serializableCurve { get; set; }

        public AnimationData()
        {
            // The curve starts non-null so readers need no null check.
            serializableCurve = new SerializableAnimationCurve();
        }
    }
}
