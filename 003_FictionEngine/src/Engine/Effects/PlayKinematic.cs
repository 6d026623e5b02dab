using System;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [Serializable]
    public class PlayKinematic : Effect
    {
        #region Fields

        /// <summary> Hash code for the add kinematic event call. </summary>
        private static int m_eventHash = Animator.StringToHash("PlayKinematic");
        /// <summary> The queue for displaying messages to the players. </summary>
        [NonSerialized]
        private Queue m_queue;        

        #endregion

        #region Properties

        /// <summary> The path to kinematic. </summary>
        public string kinematic { get; set; }

        #endregion

        public PlayKinematic()
        {
            kinematic = String.Empty;
        }
        
        #region Public

        /// <summary>
        /// The queue is cached once and used without a null check in Behavior.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            m_queue = UnityEngine.Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();
            
            // "Kinematics Folder" plus the name, joined without a separator.
            m_queue.Add(m_eventHash, ((string)EngineSettings.instance.fields["Kinematics Folder"]) + kinematic);
        }
        
        #endregion
    }
}
