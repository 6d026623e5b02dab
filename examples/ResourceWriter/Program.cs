/*
 * Writes the game's binary resources: it walks up from the given folder, or the current one, until
 * FictionEngine.slnx is found, then writes the engine settings, the demo story, the harbour story
 * with its placeholder images and sounds, and the achievements file under
 * 003_FictionEngine/Resources. Settings combines coded-word options and the player count with the
 * template's own entries from GameResources.
 */
using System.IO;

using UnityEngine;

using Helper.Serialization;
using Helper.Utilities;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;
using FictionEngine.Engine.Generators;

namespace FictionEngine.ResourceWriter
{
	/// <summary>
	/// Writes the binary resources of the game under 003_FictionEngine/Resources; run it from the
	/// repository (or give the repository's folder as the argument).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();

			// Each step moves to the parent folder until the solution file is present.
			while (!File.Exists(Path.Combine(root, "FictionEngine.slnx")))
				root = Path.GetDirectoryName(root);

			string engine = Path.Combine(root, "003_FictionEngine", "Resources", "Fiction Engine");
			Directory.CreateDirectory(Path.Combine(engine, "Stories"));

			DataManager.SaveBinaryData(Path.Combine(engine, "Settings.bytes"), Settings());
			WriteDemo(Path.Combine(engine, "Stories", "demo_0.bytes"));
			// Given the Resources folder, the parent of the engine folder.
			GameResources.WriteStory(Path.GetDirectoryName(engine));
			Achievements.Write(Path.Combine(root, "003_FictionEngine", "Resources", "Data", "achievements.bytes"));
		}



		#region Settings
		private static EngineSettingsContainer Settings()
		{
			EngineSettingsContainer settings = new EngineSettingsContainer();

			settings.fields["Coded Words Color"] = new SerializableColor { color = new Color(0f, 1f, 1f, 1f) };
			settings.fields["Coded Words To Upper"] = true;
			settings.fields["Coded Words Custom Color"] = true;
			settings.fields["Coded Words Generator Type"] = typeof(AlienWordsGenerator);
			// Two players, matching the harbour story's player and bot masks.
			settings.fields["Players"] = 2;
			GameResources.AddSettings(settings);

			return settings;
		}
		#endregion



		#region Stories
		/// <summary>
		/// A short call: a start node, a line, a choice, an answer that depends on the choice, then
		/// a dead end.
		/// </summary>
		private static void WriteDemo(string path)
		{
			// The dynamic text embeds the counter's hash in a tag, so the line shows the current
			// value of "calls".
			string calls = "<c " + StoryBuilder.Hash("counter") + " calls >";

			// Children are array indexes: the tag set by "Loud and clear." decides whether node 5
			// ("trust") or node 6 ("!trust") follows.
			StoryBuilder.Write(path,
				new Node().Tags("Start").Children(1).Effects(new ActivateCounter { hash = StoryBuilder.Hash("calls") }),
				new Punchline().Text("Hello? Can anyone hear me?").Children(2, 3).Effects(new UpdateCounter { hash = StoryBuilder.Hash("calls"), effectValue = 1, operatorToUse = '+' }),
				new Punchline().Text("Loud and clear.").Input().Children(4).Effects(new ActivateTags { hashedTags = new int[] { StoryBuilder.Hash("trust") }, mask = new PlayersMask() }),
				new Punchline().Text("Who is this?").Input().Children(4),
				new Punchline().Text("That is call number " + calls + " today.", true).Children(5, 6),
				new Punchline().Text("Then listen carefully.").Tags("trust"),
				new Punchline().Text("Never mind.").Tags("!trust"));
		}
		#endregion
	}
}
