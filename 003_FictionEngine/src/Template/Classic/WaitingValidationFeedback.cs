using UnityEngine;
using FictionEngine.Engine;

namespace FictionEngine.Template.Classic
{
    // Fake loader in online context during the waiting sequence between options selection and validation by all the others players

    public class WaitingValidationFeedback : FictionStateObject
    {

        // Active the feedback
        public override void OnSelect(IFictionObject obj)
        {

            base.OnSelect(obj);
            // The loader shows from this player's selection until the next section or a dead end.
            gameObject.SetActive(true);

        }

        // Unactive the feedback
        public override void MoveNext(IFictionObject[] objects, bool isThisPlayerTurn, bool autoSelect)
        {

            base.MoveNext(objects, isThisPlayerTurn, autoSelect);
            gameObject.SetActive(false);

        }

        // Unactive the feedback
        public override void OnDeadEnd(bool ending)
        {

            base.OnDeadEnd(ending);
            gameObject.SetActive(false);

        }

    }

}
