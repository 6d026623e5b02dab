using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Custom operation used by the asynchronous system in the Engine.
    /// </summary>
    public class AsyncOperation : CustomYieldInstruction
    {
        #region Fields

        /// <summary> Is the operation done ? </summary>
        private bool m_isDone;

        #endregion

        #region Properties

        /// <summary>
        /// Unity keeps a coroutine yielding on this object suspended while the operation is not
        /// done.
        /// </summary>
        public override bool keepWaiting
        {
            // A new instance starts with m_isDone false, so it waits until MarkAsCompleted is
            // called.
            get { return !m_isDone; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Use at the beginning of the an asynchronous call.
        /// </summary>
        public void Start()
        {
            // Call before reusing the instance, or a yield on it returns at once after an earlier
            // completion.
            m_isDone = false;
        }

        /// <summary>
        /// Use at the end of the asynchronous call.
        /// </summary>
        public void MarkAsCompleted()
        {
            m_isDone = true;
        }
        
        #endregion
    }
}
