using System;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [Serializable]
    public class AddPicture : Effect
    {
        #region Fields

        /// <summary> Hash code for the add picture event call. </summary>
        private static int m_eventHash = Animator.StringToHash("AddPicture");
        /// <summary> The queue for displaying messages to the players. </summary>
        [NonSerialized]
        private Queue m_queue;

        #endregion

        #region Properties

        /// <summary> The path to the picture. </summary>
        public string picture { get; set; }
        /// <summary> The name of the skin use to display message. </summary>
        public string skin { get; set; }
        /// <summary> Players who cannot read the message. </summary>
        public PlayersMask mask { get; set; }

        #endregion

        /// <summary>
        /// Empty strings and an empty mask make an unconfigured effect usable without null checks.
        /// </summary>
        public AddPicture()
        {
            picture = String.Empty;
            skin = String.Empty;
            mask = new PlayersMask();
        }
        
        #region Public

        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            // Cached at Initialize, so a Queue created later is not seen.
            m_queue = UnityEngine.Object.FindObjectOfType<Queue>();
        }

        protected override void Behavior()
        {
            base.Behavior();

            // The picture is queued only for players the mask affects.
            if (mask.AffectPlayer(m_queue.player))
            {
                // The folder is joined directly to the name, so it must end with a separator. A
                // missing "Pictures Folder" setting throws.
                m_queue.Add(m_eventHash,
                    ((string)EngineSettings.instance.fields["Pictures Folder"]) + picture,
                    skin
                );
            }
        }

        #endregion
    }
}
