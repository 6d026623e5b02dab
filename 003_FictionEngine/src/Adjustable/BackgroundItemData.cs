using System;
using FictionEngine.Engine;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// Implementation of the AdjustableObject class from the Engine.
    /// The background adjustable object.
    /// </summary>
    [CustomData(typeof(BackgroundItem))]
    [Serializable]
    public class BackgroundItemData : AdjustableObjectData
    {
        /// <summary> The default starting image of the background. </summary>
        public string start { get; set; }
        /// <summary> The animation that the background will do. </summary>
        public Type animation { get; set; }
        /// <summary> The background animation. </summary>
        public BackgroundAnimationData data { get; set; }
    }
}
