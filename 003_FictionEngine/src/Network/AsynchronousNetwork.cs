using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using FictionEngine.Template.Classic;
using Newtonsoft.Json;
using UnityEngine;

namespace FictionEngine.Network
{
    /// <summary>
    /// The game's client of its room server. Requests run on a worker thread; their callbacks run
    /// on the main thread, in Update. The server, the room and the player's name come from
    /// PlayerSettings ("Server", "Room", "Name"), as the menu sets them.
    /// </summary>
    public class AsynchronousNetwork : MonoBehaviour
    {
        #region Fields

        /// <summary> The singleton instance. </summary>
        private static AsynchronousNetwork m_instance;

        /// <summary> Callbacks waiting for the main thread. </summary>
        private readonly List<Action> m_pending = new List<Action>();

        #endregion

        #region Properties

        /// <summary>
        /// Get the singleton instance, created on demand and kept across scenes.
        /// </summary>
        public static AsynchronousNetwork instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new GameObject("Asynchronous Network").AddComponent<AsynchronousNetwork>();
                    DontDestroyOnLoad(m_instance.gameObject);
                }
                return m_instance;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Get the room's data: "player", "seed", "name1", "name2" and "history".
        /// </summary>
        /// <param name="callback">Called with an error, or null and the data.</param>
        public void GetRoomData(Action<string, Dictionary<string, string>> callback)
        {
            Request("GET", "", (error, body) =>
            {
                callback(error, error == null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(body) : null);
            });
        }

        /// <summary>
        /// Add a choice to the room's history.
        /// </summary>
        /// <param name="index">The index of the chosen fiction object.</param>
        /// <param name="callback">Called with an error, or null.</param>
        public void UpdateRoom(int index, Action<string> callback)
        {
            Request("POST", "&index=" + index, (error, body) => callback(error));
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Run the callbacks of the finished requests.
        /// </summary>
        private void Update()
        {
            Action[] pending;
            lock (m_pending)
            {
                pending = m_pending.ToArray();
                m_pending.Clear();
            }
            for (int i = 0; i < pending.Length; i++)
            {
                pending[i]();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Send a request about this player's room on a worker thread.
        /// </summary>
        /// <param name="method">GET or POST.</param>
        /// <param name="query">More query parameters.</param>
        /// <param name="callback">Called on the main thread with an error or null, and the body.</param>
        private void Request(string method, string query, Action<string, string> callback)
        {
            string url = Setting("Server", "").TrimEnd('/') + "/room?id=" + Uri.EscapeDataString(Setting("Room", ""))
                + "&name=" + Uri.EscapeDataString(Setting("Name", "")) + query;

            ThreadPool.QueueUserWorkItem(state =>
            {
                string error = null;
                string body = null;
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = method;
                    request.Timeout = 10000;
                    if (method == "POST")
                    {
                        request.ContentLength = 0;
                    }
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        body = reader.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    // The server's own message when it sent one, else the failure's.
                    error = e.Message;
                    WebException web = e as WebException;
                    if (web != null && web.Response != null)
                    {
                        using (StreamReader reader = new StreamReader(web.Response.GetResponseStream()))
                        {
                            string message = reader.ReadToEnd();
                            error = string.IsNullOrEmpty(message) ? error : message;
                        }
                    }
                }
                lock (m_pending)
                {
                    m_pending.Add(() => callback(error, body));
                }
            });
        }

        /// <summary>
        /// Get a player setting as text.
        /// </summary>
        private static string Setting(string key, string fallback)
        {
            object value = PlayerSettings.instance.Get(key);
            return value != null ? value.ToString() : fallback;
        }

        #endregion
    }
}
