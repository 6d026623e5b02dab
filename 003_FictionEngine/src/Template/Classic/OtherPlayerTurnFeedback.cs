using UnityEngine;
using System.Collections;
using FictionEngine.Engine;

namespace FictionEngine.Template.Classic
{

    // Clone of the text when it's select another player, to understand what has been said

    public class OtherPlayerTurnFeedback : FictionStateObject
    {

        #region Variables

        private Queue m_queue;
        private int m_showFeedbackHash = Animator.StringToHash("ShowFeedback");

        #endregion

        // Set references
        private void Awake()
        {

            m_queue = FindObjectOfType<Queue>();

        }

        // Called when an object is selected (override of FictionStateObject to hide the gameObject)
        public override void OnSelect(IFictionObject obj)
        {

            base.OnSelect(obj);
            gameObject.SetActive(false);

        }

        // Called when we move to the next section and when the engine is selecting an option (override of FictionStateObject)
        public override void MoveNext(IFictionObject[] objects, bool isThisPlayerTurn, bool autoSelect)
        {

            base.MoveNext(objects, isThisPlayerTurn, autoSelect);
            // The feedback is shown only online, when another player chose manually.
            if (online && !autoSelect && !isThisPlayerTurn)
            {

                m_queue.Add(m_showFeedbackHash, gameObject);

            }

        }

    }

}
