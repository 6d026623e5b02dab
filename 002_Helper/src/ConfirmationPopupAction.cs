using Helper.UI;
using UnityEngine;
using UnityEngine.Events;
using Helper.Utilities;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Access a Yes/No popup
        /// </summary>
        public class ConfirmationPopupAction : MenuAction {

            /// <summary>
            /// Id of the hardcoded message to show
            /// </summary>
            public string hardCodedMessageType;

            /// <summary>
            /// Actions after validation
            /// </summary>
            public UnityEvent onValidation;

            /// <summary>
            /// Actions after cancelation
            /// </summary>
            public UnityEvent onCancel;

            /// <summary>
            /// Execute the action
            /// </summary>
            public override void Execute() {

                base.Execute();

                // The message is looked up by its id and shown as a yes/no box whose answer comes
                // back to OnResponse.
                Popup.instance.Activate(HardCodedMessages.GetMessage(hardCodedMessageType), Popup.Type.ValidationBox, OnResponse);
            }

            /// <summary>
            /// When the user act
            /// </summary>
            /// <param name="value">The answer</param>
            private void OnResponse(bool value) {

                // Exactly one of the two events runs for each answer.
                if (value) onValidation.Invoke(); else onCancel.Invoke();
            }
        }

    }

}
