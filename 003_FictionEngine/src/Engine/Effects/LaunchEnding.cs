/*
 * Effect that finds the scene's GameSystem when run, sets its ending flag and logs the flag.
 */
using FictionEngine.Template.Classic;
using UnityEngine;

namespace FictionEngine.Engine.Effects
{
    /// <summary>
    /// Implementation of the Effect class in the Engine.
    /// </summary>
    [System.Serializable]
    public class LaunchEnding : Effect
    {
        #region Public

        protected override void Behavior()
        {
            base.Behavior();

            // Looked up on each run rather than cached in Initialize like the queue-based effects.
            GameSystem system = Object.FindObjectOfType<GameSystem>();
            system.ending = true;
            
            Debug.Log("Effect : " + system.ending);
        }
        
        #endregion
    }
}
