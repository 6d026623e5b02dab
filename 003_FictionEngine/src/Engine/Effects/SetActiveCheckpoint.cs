using FictionEngine.Engine;
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class SetActiveCheckpoint : Effect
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

        public override void Initialize(IStory story, int language)
        {
            base.Initialize(story, language);
            
            // With no GameLoader present, Behavior does nothing.
            m_loader = Object.FindObjectOfType<GameLoader>();
        }

        protected override void Behavior()
        {
            base.Behavior();

            if (m_loader != null)
            {
                // Selects an existing checkpoint by name. It does not create one.
                m_loader.SetCheckpoint(name);
            }
        }

        #endregion
    }
}
