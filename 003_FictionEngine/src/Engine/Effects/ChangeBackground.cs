using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class ChangeBackground : Effect
    {
        #region Fields

        /// <summary> Hash code for the change background event call. </summary>
        private static int m_changeBackgroundHash = Animator.StringToHash("ChangeBackground");
        /// <summary> Hash code for the after change background event call. </summary>
        private static int m_afterChangeBackgroundHash = Animator.StringToHash("AfterChangeBackground");
        /// <summary> The queue for displaying messages to the players. </summary>
        [System.NonSerialized]
        private Queue m_queue;

        #endregion

        #region Properties

        /// <summary> The path to the new background. </summary>
        public string background { get; set; }

        #endregion

        #region Public

        public ChangeBackground()
        {
            background = string.Empty;
        }

        /// <summary>
        /// The Queue must exist when Initialize runs, because Behavior dereferences it.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            m_queue = Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();
            
            // Two events are queued in order, so the after-change step runs once the background
            // change has been processed.
            m_queue.Add(m_changeBackgroundHash, ((string)EngineSettings.instance.fields["Backgrounds Folder"]) + background);
            m_queue.Add(m_afterChangeBackgroundHash);
        }
        
        #endregion
    }
}
