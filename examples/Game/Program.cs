using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace FictionEngine.Game
{
    /// <summary>
    /// The game's start: builds the scene, runs frames and prints what the screen shows; a number
    /// clicks that choice, an empty line taps the screen, h hides or shows the interface, a opens the achievements, the end of input quits.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;

            while (!File.Exists(Path.Combine(root, "FictionEngine.slnx")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }

            Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(root, "examples", "Game", "bin", "save");
            Directory.CreateDirectory(Application.persistentDataPath);
            DemoScene.Build(Path.Combine(root, "003_FictionEngine", "Resources"));

            Dictionary<int, int> printed = new Dictionary<int, int>();
            List<string> feedbacks = new List<string>();
            string line = string.Empty;

            while (line != null)
            {
                for (int frame = 0; frame < 90; frame++)
                {
                    Host.Frame();
                    Print(printed, feedbacks);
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
        /// Prints the flow's new messages and the feedbacks that just showed.
        /// </summary>
        private static void Print(Dictionary<int, int> printed, List<string> feedbacks)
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
        }
    }
}
