using FictionEngine.Engine;
using FictionEngine.Engine.Effects;
using FictionEngine.Network;
using UnityEngine;
using UnityEngine.Events;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Implementation of the FictionStateObject class in the Engine.
    /// </summary>
    public abstract class FictionStateObject : MonoBehaviour
    {
        #region Fields

        /// <summary> The player number. </summary>
        private int  m_player;
        /// <summary> Is it an online or offline game ? </summary>
        private bool m_online;
        
        /// <summary> Has the choice been cancel ? </summary>
        protected bool m_cancel;
        /// <summary> Error returned from the server </summary>
        protected string m_error;
        
        /// <summary> The class use to create custom asynchronous call. </summary>
        protected AsyncOperation m_async;

        #endregion
        
        #region Properties

        /// <summary>
        /// Get the player number.
        /// </summary>
        public int player
        {
            // Set only through SetGameData. It is 0 until then.
            get
            {
                return m_player;
            }
        }
        
        /// <summary>
        /// Get the 'Is it an online or offline game?' boolean.
        /// </summary>
        public bool online
        {
            get
            {
                return m_online;
            }
        }

        /// <summary>
        /// Get the 'Has the choice been cancel ?' boolean.
        /// </summary>
        public bool cancel
        {
            get
            {
                return m_cancel;
            }
        }
        
        /// <summary>
        /// Get the 'Error returned from the server' string
        /// </summary>
        public string error
        {
            get
            {
                return m_error;
            }
        }
        
        /// <summary>
        /// Get the AsyncOperation class.
        /// </summary>
        public AsyncOperation async
        {
            // Created lazily, so every subclass shares this one instance through async.
            get
            {
                if (m_async == null)
                {
                    m_async = new AsyncOperation();
                }
                return m_async;
            }
        }

        #endregion

        #region Public
        
        /// <summary>
        /// Set game data of the chosen player,
        /// </summary>
        /// <param name="player">The player number.</param>
        /// <param name="online">Is the game online or offline ?</param>
        public virtual void SetGameData(int player, bool online)
        {
            // Must be called before player and online are read.
            m_player = player;
            m_online = online;
        }
        
        /// <summary>
        /// Triggered when the game start.
        /// </summary>
        public virtual void OnStartLoading()
        {
            
        }

        /// <summary>
        /// Triggered when the game end.
        /// </summary>
        public virtual void OnStopLoading()
        {
            
        }
        
        /// <summary>
        /// Triggered when a new footprint is selected by the player.
        /// The footprint is given to be optionally analyzed.
        /// </summary>
        /// <param name="obj">The current footprint.</param>
        public virtual void OnSelect(IFictionObject obj)
        {
            // A new selection clears the previous cancel flag and error.
            m_cancel = false;
            m_error  = string.Empty;

            // Releases anything yielding on async, once the state is reset.
            async.MarkAsCompleted();
        }

        /// <summary>
        /// Triggered when the current player cancel his choice.
        /// The footprint is given to be optionally analyzed.
        /// </summary>
        /// <param name="obj">The current footprint.</param>
        public virtual void OnCancelSelect(IFictionObject obj)
        {
            
        }
        
        /// <summary>
        /// Triggered when all player finalized their choice.
        /// </summary>
        /// <param name="objects">All selected footprint.</param>
        /// <param name="isThisPlayerTurn">True if it is the turn of the current player, but they wait other to confirm their own, false otherwise.</param>
        /// <param name="autoSelect">Is true when a BotModule doing autoselect.</param>
        public virtual void MoveNext(IFictionObject[] objects, bool isThisPlayerTurn, bool autoSelect)
        {
            
        }

        /// <summary>
        /// Triggered when the game arrive to a dead end or the ending.
        /// </summary>
        /// <param name="ending">True for the ending, false for just dead end.</param>
        public virtual void OnDeadEnd(bool ending)
        {

        }
        
        /// <summary>
        /// Prevents Effect with lower priority to check footprints and to probably turn the instance off.
        /// </summary>
        public virtual int GetPriority()
        {
            // Base priority 0. Subclasses return a higher value to act before lower ones.
            return 0;
        }
        
        #endregion
    }
}
