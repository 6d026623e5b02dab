using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using FictionEngine.Template.Classic;

namespace FictionEngine.Game
{
    /// <summary>
    /// The game's start: builds the scene, runs frames and prints what the screen shows; a number
    /// clicks that choice, an empty line taps the screen, h hides or shows the interface, a opens the
    /// achievements, the end of input quits. Arguments: [save folder] and the online menu's options:
    /// --online --room ROOM --name NAME [--server URL].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] options)
        {
            List<string> args = new List<string>();

            // The room server's address on this machine, unless --server names another.
            PlayerSettings.instance.Add("Server", "http://localhost:8080/");

            for (int i = 0; i < options.Length; i++)
            {
                if (options[i] == "--online")
                {
                    PlayerSettings.instance.Add("Online", true);
                }
                else if (options[i].StartsWith("--") && i + 1 < options.Length)
                {
                    // --room, --name and --server set "Room", "Name" and "Server".
                    PlayerSettings.instance.Add(char.ToUpper(options[i][2]) + options[i].Substring(3), options[++i]);
                }
                else
                {
                    args.Add(options[i]);
                }
            }

            string root = AppDomain.CurrentDomain.BaseDirectory;

            while (!File.Exists(Path.Combine(root, "FictionEngine.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }

            Application.persistentDataPath = args.Count > 0 ? args[0] : Path.Combine(root, "examples", "Game", "bin", "save");
            Directory.CreateDirectory(Application.persistentDataPath);
            DemoScene.Build(Path.Combine(root, "003_FictionEngine", "Resources"));

            Dictionary<int, int> printed = new Dictionary<int, int>();
            List<string> feedbacks = new List<string>();
            List<string> media = new List<string>();
            string line = string.Empty;
            GameObject content = null;

            while (line != null)
            {
                for (int frame = 0; frame < 90; frame++)
                {
                    Host.Frame();
                    // At the screen's pace, so the room server's answers come in real time.
                    System.Threading.Thread.Sleep(16);
                    // A reload (the checkpoint button) builds the flow again.
                    if (GameObject.Find("Content") != content)
                    {
                        content = GameObject.Find("Content");
                        printed.Clear();
                        media.Clear();
                        continue;
                    }

                    Print(printed, feedbacks, media);
                }

                List<Button> choices = DemoScene.Choices();
                string popup = DemoScene.PopupText();

                for (int i = 0; i < choices.Count; i++)
                {
                    Console.WriteLine("  " + (i + 1) + ") " + choices[i].GetComponentInChildren<Text>().text);
                }

                if (popup != null)
                {
                    Console.WriteLine("[popup] " + popup + " (Enter: OK)");
                }

                line = Console.ReadLine();

                int choice;

                if (line == "h" || line == "a")
                {
                    Console.WriteLine(line == "h" ? DemoScene.HideInterface() : DemoScene.ShowAchievements());
                }
                else if (popup != null)
                {
                    Host.Click(GameObject.Find("ok").GetComponent<Button>());
                }
                else if (int.TryParse(line, out choice) && choice >= 1 && choice <= choices.Count)
                {
                    Host.Click(choices[choice - 1]);
                }
                else if (line == string.Empty)
                {
                    DemoScene.Tap();
                }
            }
        }

        /// <summary>
        /// Prints the flow's new messages, the feedbacks that just showed and the media that just
        /// changed or started.
        /// </summary>
        private static void Print(Dictionary<int, int> printed, List<string> feedbacks, List<string> media)
        {
            List<List<string>> chunks = DemoScene.Messages();

            for (int i = 0; i < chunks.Count; i++)
            {
                int count;

                printed.TryGetValue(i, out count);

                for (int j = count; j < chunks[i].Count; j++)
                {
                    Console.WriteLine(chunks[i][j]);
                }

                printed[i] = Math.Max(count, chunks[i].Count);
            }

            List<string> shown = DemoScene.Feedbacks();

            foreach (string feedback in shown)
            {
                if (!feedbacks.Contains(feedback))
                {
                    Console.WriteLine("(" + feedback + ")");
                }
            }

            feedbacks.Clear();
            feedbacks.AddRange(shown);

            List<string> playing = DemoScene.Media();

            foreach (string item in playing)
            {
                if (!media.Contains(item))
                {
                    Console.WriteLine("[" + item + "]");
                }
            }

            media.Clear();
            media.AddRange(playing);
        }
    }
}
