using FictionEngine.Template.Classic;
using UnityEngine;
using UnityEngine.Events;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Implementation of the FictionStateObject class in the Engine.
    /// The Ending class is used to trigger the launching of the ending with a dead end.
    /// </summary>
    public sealed class Ending : FictionStateObject
    {
        #region Fields

        /// <summary> This event is called when the launching of the ending is triggered. </summary>
        [Space]
        public UnityEvent onEnding;

        #endregion

        #region Public

        /// <summary>
        /// Look if it’s an ending or a classic dead end.
        /// </summary>
        /// <param name="ending">Is it an ending ?</param>
        public override void OnDeadEnd(bool ending)
        {
            // The base call runs first, so shared dead-end handling happens for endings too.
            base.OnDeadEnd(ending);

            if (ending)
            {
                // With no Queue in the scene the ending event is not queued and onEnding is not
                // raised here.
                Queue queue = FindObjectOfType<Queue>();
                if(queue != null)
                {
                    // Queued under the "LaunchEnding" hash so it plays in order after the items
                    // already waiting.
                    queue.Add(Animator.StringToHash("LaunchEnding"), onEnding);
                }
            }
        }

        #endregion
    }
}
