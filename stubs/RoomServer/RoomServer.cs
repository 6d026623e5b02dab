// Stand-in for the game's room server (the one AsynchronousNetwork talks to): a small HTTP
// program on loopback that keeps its rooms in memory. Start: mono RoomServer.exe [port] (8080).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace RoomServer
{
    /// <summary>
    /// Rooms of two players: which player each name is, the seed, the two names and the history.
    /// GET /room?id=ROOM&amp;name=NAME joins and answers the room's data; POST with &amp;index=I
    /// adds a choice to its history.
    /// </summary>
    public class RoomServer
    {
        #region Room

        /// <summary> One room's state. </summary>
        private class Room
        {
            public int seed;
            public List<string> names = new List<string>();
            public List<int> history = new List<int>();
        }

        #endregion

        #region Fields

        private readonly Dictionary<string, Room> m_rooms = new Dictionary<string, Room>();
        private readonly HttpListener m_listener = new HttpListener();
        private readonly System.Random m_random = new System.Random();

        #endregion

        #region Public

        /// <summary>
        /// Listen on loopback at this port.
        /// </summary>
        public RoomServer(int port)
        {
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Prefixes.Add("http://localhost:" + port + "/");
            m_listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stop listening.
        /// </summary>
        public void Stop()
        {
            m_listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            new RoomServer(port);
            Console.WriteLine("Room server on http://localhost:" + port + "/ (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }

        #endregion

        #region Private

        /// <summary>
        /// Answer requests one at a time until the listener closes.
        /// </summary>
        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                string body;
                lock (m_rooms)
                {
                    body = Answer(context.Request, ref status);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The answer to one request: the room's data, nothing, or an error with its status.
        /// </summary>
        private string Answer(HttpListenerRequest request, ref int status)
        {
            string id = request.QueryString["id"];
            string name = request.QueryString["name"];
            status = 400;
            if (request.Url.AbsolutePath != "/room")
            {
                status = 404;
                return "Unknown call.";
            }
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
            {
                return "A room and a name are needed.";
            }

            Room room;
            if (!m_rooms.TryGetValue(id, out room))
            {
                if (request.HttpMethod != "GET")
                {
                    status = 404;
                    return "No room " + id + ".";
                }
                room = new Room { seed = m_random.Next() };
                m_rooms.Add(id, room);
            }

            int player = room.names.IndexOf(name);
            if (player < 0 && request.HttpMethod == "GET" && room.names.Count < 2)
            {
                room.names.Add(name);
                player = room.names.Count - 1;
            }
            if (player < 0)
            {
                status = 403;
                return name + " is not a player of room " + id + ".";
            }

            status = 200;
            if (request.HttpMethod == "POST")
            {
                int index;
                if (!int.TryParse(request.QueryString["index"], out index))
                {
                    status = 400;
                    return "No choice index.";
                }
                room.history.Add(index);
                return "";
            }

            Dictionary<string, string> data = new Dictionary<string, string>();
            data["player"] = player.ToString();
            data["seed"] = room.seed.ToString();
            data["name1"] = room.names[0];
            data["name2"] = room.names.Count > 1 ? room.names[1] : "";
            data["history"] = room.history.Count > 0 ? string.Join("-", room.history) : null;
            return JsonConvert.SerializeObject(data);
        }

        #endregion
    }
}
