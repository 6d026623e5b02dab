/*
 * Checkpoint button that hides itself once an option is selected and, at a dead end that is not an
 * ending, asks the shared Queue to run ShowFeedback on its game object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FictionEngine.Engine;

namespace FictionEngine.Template.Classic
{

    // Button available to come back to the last checkpoint

    public class CheckpointButton : FictionStateObject
    {

        private int m_showFeedbackHash = Animator.StringToHash("ShowFeedback");
        
        public override void OnSelect(IFictionObject obj)
        {

            base.OnSelect(obj);
            gameObject.SetActive(false);

        }

        public override void OnDeadEnd(bool ending)
        {

            base.OnDeadEnd(ending);
            if (ending)
            {

                // At an ending nothing is queued and the button is left as it is.
                return;

            }

            Queue queue = FindObjectOfType<Queue>();
            if (queue != null)
            {

                queue.Add(m_showFeedbackHash, gameObject);

            }

        }

    }

}
