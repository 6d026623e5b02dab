using System;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [Serializable]
    public class ChangeMusic : Effect
    {
        #region Fields

        /// <summary> Hash code for the change music event call. </summary>
        private static int m_eventHash = Animator.StringToHash("ChangeMusic");
        /// <summary> The queue for displaying messages to the players. </summary>
        [NonSerialized]
        private Queue m_queue;
        
        #endregion

        #region Properties

        /// <summary> The path to the sound. </summary>
        public string music { get; set; }
        /// <summary> The mode of playing. </summary>
        public MusicManager.Mode mode { get; set; }

        #endregion

        public ChangeMusic()
        {
            music = string.Empty;
            // Defaults to looping an empty path until configured.
            mode = MusicManager.Mode.Loop;
        }
        
        #region Public

        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            m_queue = UnityEngine.Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();

            // The mode travels with the path so the music manager can decide how to play it.
            m_queue.Add(m_eventHash, ((string)EngineSettings.instance.fields["Musics Folder"]) + music, mode);
        }
        
        #endregion
    }
}
