using System;
using System.IO;
using Helper.Utilities;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Implementation of the IDataManager interface. 
    /// Uses a binary serialization from the Helper.Utilities.DataManager class.
    /// </summary>
    public class OfflineDataManager : IDataManager
    {
        #region Fields

        /// <summary> Game's data for the main file. </summary>
        GameData m_data;
        /// <summary> Path to the main file. </summary>
        private string m_filePath;

        #endregion

        #region Properties

        public GameData data
        {
            get
            {
                return m_data;
            }
        }

        #endregion

        public OfflineDataManager()
        {
            m_data     = new GameData();
            // One fixed save file per device, so all games share it and a new game replaces the
            // old one.
            m_filePath = Application.persistentDataPath + "/save.bytes";
        }

        public OfflineDataManager(int player, string file)
        {
            // Random.Range with int bounds excludes the maximum, so the seed is never
            // int.MaxValue.
            m_data     = new GameData(UnityEngine.Random.Range(int.MinValue, int.MaxValue), player, file);
            m_filePath = Application.persistentDataPath + "/save.bytes";
        }

        #region Public
        
        /// <summary>
        /// Load the game's data from the only file used.
        /// </summary>
        /// <param name="callback">Method call once we have the final data.</param>
        public void Load(Action<GameData> callback)
        {
            // A player stored in PlayerSettings is applied first, but a save file read next
            // replaces the whole data.
            if (PlayerSettings.instance.Contains("Player"))
            {
                m_data.player = (int) PlayerSettings.instance.Get("Player");
            }
            
            if (File.Exists(m_filePath))
            {
                DataManager.LoadBinaryData(m_filePath, out m_data);
            }
            
            // The callback runs synchronously, even when no file exists and the data stays fresh.
            callback(m_data);
        }
        
        /// <summary>
        /// Save the game's data with the new decision made. 
        /// </summary>
        /// <param name="index">The index of the footprint pointed.</param>
        /// <param name="callback">Method call once we have the final data.</param>
        public void Save(int index, Action<string> callback)
        {
            // The choice is added in memory before writing, so it stays in the path even if the
            // write fails.
            data.path.Add(index);

            // Copies the names "Name1" to "Name32" once each. Names already saved are never
            // overwritten by later settings.
            for (int i=0; i < 32; i++)
            {
                string key = "Name" + (i + 1);
                if (PlayerSettings.instance.Contains(key) && !data.additionalFields.ContainsKey(key))
                {
                    data.additionalFields.Add(key, PlayerSettings.instance.Get(key));
                }
            }
            
            try
            {
                DataManager.SaveBinaryData(m_filePath, m_data);
            }
            catch (IOException e)
            {
                Debug.LogErrorFormat("Catch exception : {0}", e.Message);
                
                // The callback gets the error message on failure and null on success.
                callback(e.Message);
                
                return;
            }

            callback(null);
        }
        
        /// <summary>
        /// Create a checkpoint by making a copy of the main file.
        /// </summary>
        /// <param name="name">The name of the checkpoint.</param>
        public void CreateCheckpoint(string name)
        {
            if (File.Exists(m_filePath))
            {
                // The overwrite flag lets a checkpoint with the same name replace the older copy.
                File.Copy(m_filePath, Application.persistentDataPath + "/" + name + ".bytes", true);   
            }
        }
        
        /// <summary>
        /// Load the data of a checkpoint by replacing the main file by the check file.
        /// </summary>
        /// <param name="name">The name of the checkpoint.</param>
        public void LoadCheckpoint(string name)
        {
            string pathToFile = Application.persistentDataPath + "/" + name + ".bytes";

            // A missing checkpoint leaves the main file untouched. Only the file is replaced, so
            // Load must run again to refresh m_data.
            if (File.Exists(pathToFile))
            {
                File.Copy(pathToFile, m_filePath, true);   
            }
        }
        
        /// <summary>
        /// Get the current path, so far.
        /// </summary>
        /// <returns>The path anterior to the current.</returns>
        public int[]  GetPath()
        {
            return m_data.path.ToArray();
        }
        
        /// <summary>
        /// Remove the last footprint in the game's data.
        /// </summary>
        public void RemoveLast()
        {
            // Safe on an empty path, where it does nothing.
            if (m_data.path.Count > 0)
            {
                m_data.path.RemoveAt(m_data.path.Count - 1);
            }
        }
        
        /// <summary>
        /// Reset the game's data for a new story and delete the main file.
        /// </summary>
        public void Reset()
        {
            // Clears only the path. Seed, player and additional fields keep their values.
            m_data.path.Clear();
            
            if (File.Exists(m_filePath))
            {
                File.Delete(m_filePath);
            }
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
