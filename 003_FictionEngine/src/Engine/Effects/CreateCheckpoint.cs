using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class CreateCheckpoint : Effect
    {
        #region Fields
        
        /// <summary> The GameLoader which manage checkpoints. </summary>
        [System.NonSerialized]
        private GameLoader m_loader;

        #endregion

        #region Properties

        /// <summary> The name of the checkpoint. </summary>
        public string name        { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// GameLoader is optional. Behavior skips the checkpoint when none was found.
        /// </summary>
        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            m_loader = Object.FindObjectOfType<GameLoader>();
        }

        protected override void Behavior()
        {
            base.Behavior();

            if (m_loader != null)
            {
                // Offline this copies the save file under the given name. Online checkpoints do
                // nothing.
                m_loader.CreateCheckpoint(name);
            }
        }

        public CreateCheckpoint()
        {
            // Without a configured name every checkpoint shares "Checkpoint" and overwrites the
            // previous one.
            name = "Checkpoint";
        }
        
        #endregion
    }
}
