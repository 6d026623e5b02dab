using Helper.UI;
using UnityEngine;
using Helper;

namespace Helper {
	namespace UI {

        /// <summary>
        /// Activate a panel of given name
        /// </summary>
        public class ActivatePanelAction : MenuAction {

            /// <summary>
            /// Name of panel to activate
            /// </summary>
            public string panelName;

            /// <summary>
            /// Related panel manager
            /// </summary>
            private PanelsManager m_manager;

            /// <summary>
            /// Called once
            /// </summary>
            private void Awake() {

                // The manager is looked up once among the parents; without one, Execute does
                // nothing beyond the base action.
                m_manager = GetComponentInParent<PanelsManager>();
            }

            /// <summary>
            /// Execute the action
            /// </summary>
            public override void Execute() {

                base.Execute();

                if (m_manager != null) {

                    m_manager.ActivatePanel(panelName);
                }
            }
        }
	}
}
