using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class ChangeCharacter : Effect
    {
        #region Fields

        /// <summary> Hash code for the add change character event call. </summary>
        private static int m_eventHash = Animator.StringToHash("ChangeCharacter");
        /// <summary> The queue for displaying messages to the players. </summary>
        [System.NonSerialized]
        private Queue m_queue;
        
        #endregion

        #region Properties
        
        /// <summary> The path to the new character. </summary>
		public string character { get; set; }
        
        #endregion

        #region Public

        public ChangeCharacter()
        {
            character = string.Empty;
        }
        
        /// <summary>
        /// The queue is cached here and used without a check in Behavior.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            m_queue = Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();

            // Characters Folder plus the name, for example "Characters/" + "Hero". The folder must
            // end with a separator.
            m_queue.Add(m_eventHash, ((string)EngineSettings.instance.fields["Characters Folder"]) + character);
        }
        
        #endregion
    }
}
