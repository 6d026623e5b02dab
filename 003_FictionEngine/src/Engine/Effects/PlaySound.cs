using System;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [Serializable]
    public class PlaySound : Effect
    {
        #region Fields

        /// <summary> Hash code for the play sound event call. </summary>
        private static int m_eventHash = Animator.StringToHash("PlaySound");
        /// <summary> The queue for displaying messages to the players. </summary>
        [NonSerialized]
        private Queue m_queue;
        
        #endregion

        #region Properties

        /// <summary> The path to the sound. </summary>
        public string sound { get; set; }

        #endregion

        #region Public

        public PlaySound()
        {
            sound = string.Empty;
        }
        
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            m_queue = UnityEngine.Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();
            
            // Unlike the other media effects, no folder setting is added to the sound path.
            m_queue.Add(m_eventHash, sound);
        }
        
        #endregion
    }
}
