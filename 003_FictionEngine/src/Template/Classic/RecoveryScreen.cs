using UnityEngine;
using Helper.Animation;

namespace FictionEngine.Template.Classic
{
    #region RecoveryScreen

    //Add this component to your recovery UI gameObject. UI will be enable during the recovery, but disabled during a normal loading. You can also specify a CanvasFade if you want it to fade out at the end of the recovery.
    public class RecoveryScreen : MonoBehaviour, IRecoveryBehavior
    {
        private CanvasFade m_fade;

        private void Awake()
        {
            // An optional fade found in the children; without one the screen hides instantly.
            m_fade = GetComponentInChildren<CanvasFade>();
        }

        private void Start()
        {
            // Starts hidden; GameLoader shows it only when a save is replayed.
            gameObject.SetActive(false);
        }

        #region Events
        public void OnStartRecovery()
        {
            gameObject.SetActive(true);
        }

        public void OnEndRecovery()
        {
            if (m_fade != null)
            {
                m_fade.Play(() => { gameObject.SetActive(false); });
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        #endregion
    }
    #endregion
}
