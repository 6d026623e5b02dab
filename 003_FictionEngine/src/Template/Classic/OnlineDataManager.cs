using System;
using FictionEngine.Network;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Implementation of the IDataManager interface. 
    /// Uses the API of the AsynchronousNetwork class.
    /// </summary>
    public class OnlineDataManager : IDataManager
    {
        /// <summary> Game's data. </summary>
        private GameData m_data;

        /// <summary>
        /// Counts failed saves in a row. It is reset after success or after giving up.
        /// </summary>
        private int m_try;
        
        public OnlineDataManager()
        {
            m_data = new GameData();
        }

        public OnlineDataManager(int player, string file)
        {
            m_data = new GameData(UnityEngine.Random.Range(int.MinValue, int.MaxValue), player, file);
        }
        
        public GameData data
        {
            get
            {
                return m_data;
            }
        }

        #region Public

        /// <summary>
        /// Load the game's data.
        /// </summary> 
        /// <param name="callback">Method call once we have the final data.</param>
        public void Load(Action<GameData> callback)
        {
            // Asynchronous: the callback runs when the room data arrives, never before this method
            // returns.
            AsynchronousNetwork.instance.GetRoomData((error, json) =>
            {
                if (!String.IsNullOrEmpty(error))
                {
                    // On error the popup is shown and the callback is never called.
                    Helper.Utilities.Popup.instance.Activate(error);
                    return;
                }
                
                // int.Parse throws if the room sends a non-numeric player or seed.
                m_data.player  = int.Parse(json["player"]);
                m_data.seed    = int.Parse(json["seed"]);
                
                m_data.additionalFields["Name1"] = json["name1"];
                m_data.additionalFields["Name2"] = json["name2"];
                
                m_data.path.Clear();
                // The history is a '-' separated list, for example "3-0-2" gives the path [3, 0,
                // 2]. Empty parts from doubled or trailing dashes are skipped, and the text "null"
                // means no history.
                if (!String.IsNullOrEmpty(json["history"]) && json["history"] != "null")
                {
                    string[] history = json["history"].Split('-');
                    for (int i=0; i < history.Length; i++)
                    {
                        if (String.IsNullOrEmpty(history[i]))
                        {
                            continue;
                        }
                        
                        m_data.path.Add(int.Parse(history[i]));
                    }    
                }
                
                // Load may be called with no callback.
                if (callback != null)
                {
                    callback(m_data);
                }
            });
        }
        
        /// <summary>
        /// Save the game's data with the new decision made. 
        /// </summary>
        /// <param name="index">The index of the footprint pointed.</param>
        /// <param name="callback">Method call once we have the final data.</param>
        public void Save(int index, Action<string> callback)
        {
            // Each failure retries the same index, up to 5 attempts in all, before the error
            // reaches the callback.
            AsynchronousNetwork.instance.UpdateRoom(index, error =>
            {
                if (!String.IsNullOrEmpty(error))
                {
                    m_try++;
                    if (m_try < 5)
                    {
                        Save(index, callback);
                    }
                    else
                    {
                        callback(error);
                        m_try = 0;
                    }
                }
                else
                {
                    // On success the callback gets the empty or null error from the service.
                    callback(error);
                    m_try = 0;
                }
            });
        }
        
        /// <summary>
        /// Unavailable in the online version.
        /// </summary>
        /// <param name="name">The name of the checkpoint.</param>
        public void CreateCheckpoint(string name)
        {
            
        }
        
        /// <summary>
        /// Unavailable in the online version.
        /// </summary>
        /// <param name="name">The name of the checkpoint.</param>
        public void LoadCheckpoint(string name)
        {
            
        }
        
        /// <summary>
        /// Get the current path, so far.
        /// </summary>
        /// <returns>The path anterior to the current.</returns>
        public int[]  GetPath()
        {
            // Returns a copy, so callers cannot change the stored path.
            return m_data.path.ToArray();
        }
        
        /// <summary>
        /// Unavailable in the online version.
        /// </summary>
        public void RemoveLast()
        {
            
        }

        /// <summary>
        /// Reset the game's data for a new story.
        /// </summary>
        public void Reset()
        {

        }
        
        /// <summary>
        /// Is the game's data empty ?
        /// </summary>
        /// <returns>True if the data is empty, false otherwise.</returns>
        public bool IsEmpty()
        {
            return m_data.path.Count == 0;
        }

        #endregion
        
    }
}
