using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    /// <summary>
    /// KinematicsLoader adjustable object.
    /// </summary>
    [CustomData(typeof(KinematicsLoader))]
    [Serializable]
    public class KinematicsLoaderData : AdjustableObjectData
    {
        /// <summary> The padding of the footprint and the kinematics's shot. </summary>
        public int padding { get; set; }
        /// <summary> The prefab of the kinematics's shot. </summary>
        public string prefab { get; set; }
        /// <summary> The duration of the kinematics fade. </summary>
        public float fadeDuration { get; set; }
    }
}
