/*
 * Music manager settings tied to MusicManager, holding only the cross-fade duration.
 */
using System;
using FictionEngine.Template.Classic;

namespace FictionEngine.Adjustable
{
    [CustomData(typeof(MusicManager))]
    [Serializable]
    public class MusicManagerData : AdjustableObjectData
    {
        /// <summary> Cross fade transition duration. </summary>
        public float crossFadeDuration { get; set; }
        
        public MusicManagerData()
        {
            // A new instance uses 5 until the duration is set otherwise.
            crossFadeDuration = 5f;
        }
    }
}
