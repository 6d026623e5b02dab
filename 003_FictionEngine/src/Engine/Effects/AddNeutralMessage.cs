using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class AddNeutralMessage : Effect
    {
        #region Fields

        /// <summary> Hash code for the add system message event call. </summary>
        private static int m_eventHash = Animator.StringToHash("AddSystemMessage");
        /// <summary> The text of the message. </summary>
        private string m_text;
        /// <summary> The queue for displaying messages to the players. </summary>
        [System.NonSerialized]
        private Queue m_queue;
        
        #endregion

        #region Properties

        /// <summary> Is the text substituted before being displayed ? </summary>
        public bool hasDynamicText
        {
            get;
            set;
        }
        
        /// <summary> The name of the skin use to display message. </summary>
        public string skin
        {
            get;
            set;
        }
        
        /// <summary> Players who cannot read the message. </summary>
        public PlayersMask mask { get; set; }
        
        #endregion

        #region Public

        /// <summary>
        /// The queue is looked up once at initialization, so it must be in the scene before this
        /// runs.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            m_queue = Object.FindObjectOfType<Queue>();
        }

        /// <summary>
        /// Handled per client: only a player allowed by the mask gets the message queued locally.
        /// </summary>
        protected override void Behavior()
        {
            base.Behavior();

            // Throws if no Queue was found during Initialize.
            if (mask.AffectPlayer(m_queue.player))
            {
                // When hasDynamicText is set, the text is substituted at display time, not when
                // the effect is created.
                m_queue.Add(m_eventHash,
                    hasDynamicText ? FictionRegex.Substitute(m_text) : m_text,
                    skin
                );
            }
        }
        
        #endregion
    }
}
