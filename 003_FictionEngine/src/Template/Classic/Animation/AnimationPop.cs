/*
 * Shows or hides its game object through the shared progress animation. A true first argument
 * activates the object and plays forward, false rewinds, and the object is deactivated once a
 * rewind has brought progress back to 0.
 */
using UnityEngine;

namespace FictionEngine.Template.Classic.Animation
{
    #region AnimationPop

    public abstract class AnimationPop : AnimationBase
    {
        #region Class methods
        public override void Play(params object[] objs)
        {
            bool pop;

            try
            {
                pop = (bool)objs[0];
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogWarning(e.Message);
                return;
            }

            if (pop)
            {
                gameObject.SetActive(true);
                base.Play(objs);
            }
            else
            {
                Rewind();
            }
        }
        #endregion

        #region Events
        protected override void OnComplete()
        {
            base.OnComplete();

            // Only a finished rewind hides the object; a finished forward play leaves it active.
            if (targetProgress == 0)
            {
                gameObject.SetActive(false);
            }
        }
        #endregion
    }
    #endregion
}
