using System;
using Custom.Serialization;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Fade in the background when first set.
    /// </summary>
    [CustomData(typeof(Background))]
    [Serializable]
    public class BackgroundData : BackgroundItemData
    {
        /// <summary> The name of the object. </summary>
        public string nameObj { get; set; }
        /// <summary> The duration of the fade in animation. </summary>
        public float fadeDuration { get; set; }
        /// <summary> The animation's curve of the fade in. </summary>
        public SerializableAnimationCurve fadeCurve { get; set; }

        /// <summary>
        /// The fade curve starts non-null. The base class leaves start, animation and data unset.
        /// </summary>
        public BackgroundData()
        {
            fadeCurve = new SerializableAnimationCurve();
        }
    }
}
