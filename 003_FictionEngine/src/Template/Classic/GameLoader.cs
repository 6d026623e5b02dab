/*
 * Loads and saves the player's progress through a data manager, online when the Online player
 * setting is true and offline otherwise. At Start it finds the game system and every recovery
 * behaviour, optionally resets the save, and asks for a load; the callback seeds the random
 * generator, replays any saved path, copies saved names into player settings and starts the story.
 * As a state object it saves each selected player input, removes the last saved step when a
 * selection is cancelled, resets the save at a dead end, and ends recovery once the replay queue
 * is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Helper.Utilities;

using FictionEngine.Adjustable;
using FictionEngine.Engine;

namespace FictionEngine.Template.Classic
{
    #region GameLoader

    //Load the game, data etc.
    public class GameLoader : FictionStateObject, IAdjustableObject
    {
        private GameSystem m_game;
        private IRecoveryBehavior[] m_recoveryBehaviors;

        private int m_lang;
        private int m_maxPunchlines;
        private bool m_removeSaveAtStart;

        private bool m_isOnline;

        private bool m_recovery;

        private IDataManager m_dataManager;
        /// <summary>
        /// Name used by LoadLastCheckpoint until SetCheckpoint gives a non-empty one.
        /// </summary>
        private string m_currentCheckpoint = "Checkpoint";

        #region Initialize
        public void Initialize(AdjustableObjectData data)
        {
            GameLoaderData loader;

            try
            {
                loader = (GameLoaderData)data;
            }
            catch (System.InvalidCastException e)
            {
                Debug.LogError(e.Message);
                return;
            }

            m_lang = loader.lang;
            m_maxPunchlines = loader.startMaxPunchlines;
            m_removeSaveAtStart = loader.removeSaveAtStart;

            //Online
            if (PlayerSettings.instance.Contains("Online"))
            {
                m_isOnline = (bool)PlayerSettings.instance.Get("Online");
            }
            else
            {
                m_isOnline = false;
            }

            if (!m_isOnline)
            {
                m_dataManager = new OfflineDataManager(loader.player, loader.file);
            }
            else
            {
                m_dataManager = new OnlineDataManager(loader.player, loader.file);
            }
        }
        #endregion

        #region Start/End

        //Start the game
        private IEnumerator Start()
        {
            m_game = FindObjectOfType<GameSystem>();

            // Collected once here; recovery behaviours created later are not notified.
            m_recoveryBehaviors = FindObjectsOfType<MonoBehaviour>().Where(obj => obj is IRecoveryBehavior).Select(obj => (IRecoveryBehavior)obj).ToArray();

            yield return null;

            // A new game is asked for: the save is dropped before loading.
            if (m_removeSaveAtStart)
            {
                m_dataManager.Reset();
            }

            //Load
            m_dataManager.Load(LoadingCallback);

            yield return null;

            System.GC.Collect();
        }

        /// <summary>
        /// Called by the data manager with the loaded data. The seed fixes the random picks
        /// GameSystem makes later, and a non-empty save has its path queued in the game system
        /// before the game starts, so the start replays it.
        /// </summary>
        public void LoadingCallback(GameData data)
        {
            //Seed
            Random.InitState(data.seed);

            //Recovery
            if (!m_dataManager.IsEmpty())
            {
                //Load path from save
                m_game.Load(m_dataManager.GetPath());
                // Recovery lasts until MoveNext sees the replay queue empty; meanwhile no
                // checkpoints are created.
                m_recovery = true;

                for (int i = 0; i < m_recoveryBehaviors.Length; i++)
                {
                    m_recoveryBehaviors[i].OnStartRecovery();
                }
            }

            //Names
            for (int i = 0; i < 32; i++)
            {
                // Saved fields Name1 to Name32 are copied into player settings when present.
                string key = "Name" + (i+1);

                if (data.additionalFields.ContainsKey(key))
                {
                    PlayerSettings.instance.Add(key, data.additionalFields[key]);
                }
            }

            //Start
            m_game.Start(data.file, Language.instance.index, data.player, m_maxPunchlines, m_isOnline);
        }

        //When the game move next
        public override void MoveNext(IFictionObject[] objects, bool isThisPlayerTurn, bool autoSelect)
        {
            base.MoveNext(objects, isThisPlayerTurn, autoSelect);

            // Recovery ends on the first MoveNext after the last queued step has been consumed.
            if (m_recovery && m_game.queue == 0)
            {
                m_recovery = false;

                for (int i = 0; i < m_recoveryBehaviors.Length; i++)
                {
                    m_recoveryBehaviors[i].OnEndRecovery();
                }
            }
        }
        #endregion

        #region Events
        public override void OnSelect(IFictionObject obj)
        {
            base.OnSelect(obj);

            // Every path below must complete async, since the selection coroutine waits on it
            // before going on.
            async.Start();

            if (!m_game.loading)
            {
                //Save
                if (obj.isPlayerInput)
                {
                    // Saves the object's index in the story's list; completion comes through
                    // Saved.
                    m_dataManager.Save(m_game.IndexOf(obj), Saved);
                }
                else
                {
                    async.MarkAsCompleted();
                }
            }
            else
            {
                async.MarkAsCompleted();
            }
        }

        private void Saved(string error)
        {
            async.MarkAsCompleted();

            // A non-empty error marks this object as cancelling the selection, with the error text
            // kept for reporting.
            m_cancel = !string.IsNullOrEmpty(error);
            m_error = error;
        }

        public override void OnCancelSelect(IFictionObject obj)
        {
            base.OnCancelSelect(obj);

            // Undoes the step saved for a live player choice on this player's turn, also when its
            // own write failed, since the step was added before writing.
            if (!m_game.loading && obj.isPlayerInput && m_game.IsThisPlayerTurn())
            {
                m_dataManager.RemoveLast();
            }
        }

        public override void OnDeadEnd(bool ending)
        {
            base.OnDeadEnd(ending);

            // Runs for every dead end, whether ending is true or false.
            m_dataManager.Reset();
        }
        #endregion

        #region Checkpoints
        public void CreateCheckpoint(string name)
        {
            // Checkpoints are not created while a saved path is being replayed.
            if (m_recovery)
            {
                return;
            }

            if (!string.IsNullOrEmpty(name))
            {
                m_dataManager.CreateCheckpoint(name);
            }
        }

        public void SetCheckpoint(string name)
        {
            if(!string.IsNullOrEmpty(name))
            {
                m_currentCheckpoint = name;
            }
        }

        public void LoadLastCheckpoint()
        {
            if (!string.IsNullOrEmpty(m_currentCheckpoint))
            {
                m_dataManager.LoadCheckpoint(m_currentCheckpoint);
            }
        }
        #endregion

        #region Priorities
        public override int GetPriority()
        {
            // GameSystem sorts state objects by ascending priority, so this loader is notified
            // before state objects with higher values.
            return -100;
        }
        #endregion
    }
    #endregion
}
