using System.IO;

using UnityEngine;

using FictionEngine.Adjustable;
using FictionEngine.Engine;
using FictionEngine.Engine.Effects;
using FictionEngine.Template.Classic;
using FictionEngine.Template.Classic.Animation;
using FictionEngine.Template.Classic.BackgroundAnimations;

namespace FictionEngine.ResourceWriter
{
	/// <summary>
	/// The game template's resources: the data objects ConfigurationFactory reads from the engine
	/// settings, the demo story and its blank placeholder images.
	/// </summary>
	public static class GameResources
	{
		/// <summary> The demo story's file (Fiction Engine/Stories/harbour_0). </summary>
		public const string story = "harbour";

		#region Settings
		public static void AddSettings(EngineSettingsContainer settings)
		{
			settings.fields["Template"] = "Classic";
			settings.fields["Templates Folder"] = "Templates/";
			settings.fields["Pictures Folder"] = "Pictures/";
			settings.fields["Backgrounds Folder"] = "Backgrounds/";
			settings.fields["Characters Folder"] = "Characters/";
			settings.fields["Musics Folder"] = "Musics/";
			settings.fields["Kinematics Folder"] = "Kinematics/";

			settings.fields["UI Manager Data"] = new MobileUIManagerData { margin = 20, feedbacks = new string[] { "Prefabs/Input Required" }, inputRequiredFeedback = "Prefabs/Input Required" };
			settings.fields["Flow Data"] = new MobileFlowData { animation = typeof(Template.Classic.Animation.Slide), duration = 0.3f, style = "Narrator" };
			settings.fields["Buttons Data"] = new MobileButtonsData { animation = typeof(SlideUp), duration = 0.25f, templatePath = "Prefabs/Button", buttonsNumber = 4, topPadding = 16, bottomPadding = 16, betweenButtons = 10 };
			settings.fields["Background Data"] = new BackgroundData { start = "Backgrounds/Harbour", animation = typeof(CrossFade), data = new BackgroundAnimationData { duration = 0.5f }, nameObj = "Prefabs/Background Name", fadeDuration = 0.5f };
			settings.fields["Character Data"] = new BackgroundItemData { start = "Characters/Mara", animation = typeof(SlideRightRight), data = new BackgroundSlideData { duration = 0.5f } };
			settings.fields["Loader Data"] = new GameLoaderData { file = story, player = 0, lang = 0, startMaxPunchlines = 4 };
			settings.fields["Kinematics Loader Data"] = new KinematicsLoaderData { padding = 20, prefab = "Prefabs/Kinematic", fadeDuration = 0.5f };
			settings.fields["Music Manager Data"] = new MusicManagerData { crossFadeDuration = 2f };
		}
		#endregion



		#region Story
		/// <summary>
		/// Mara speaks, the player (player 1) chooses, Jo (player 2, a bot) chooses by priority,
		/// the player chooses again, and a dead end is reached.
		/// </summary>
		public static void WriteStory(string resources)
		{
			StoryBuilder.Write(Path.Combine(resources, "Fiction Engine", "Stories", story + "_0.bytes"),
				new Node().Tags("Start").Children(1),
				Line("Mara: The storm is coming. Are you ready?", "Mara").Children(2, 3).Effects(new AddNeutralMessage { skin = "Narrator", mask = new PlayersMask() }.Set("m_text", "Night falls over the harbour.")),
				Choice("I'm ready.", "Player", 0, 128).Children(4),
				Choice("Not yet.", "Player", 0, 128).Children(4),
				Line("Mara: Then Jo decides who steers.", "Mara").Children(5, 6),
				Choice("Jo: I'll take the helm.", "Jo", 1, 200).Children(7),
				Choice("Jo: I'm staying ashore.", "Jo", 1, 10).Children(7),
				Line("Mara: Lights on or off?", "Mara").Children(8, 9),
				Choice("On.", "Player", 0, 128).Children(10),
				Choice("Off.", "Player", 0, 128).Children(10),
				Line("Mara: Good. See you on the other side.", "Mara"));

			WriteBlankImage(Path.Combine(resources, "Backgrounds", "Harbour.png"));
			WriteBlankImage(Path.Combine(resources, "Characters", "Mara.png"));
		}

		/// <summary>
		/// Another character's line: it passes by itself.
		/// </summary>
		private static CustomPunchline Line(string text, string skin)
		{
			return new CustomPunchline { skin = skin }.Text(text);
		}

		/// <summary>
		/// A choice of one player (0 or 1).
		/// </summary>
		private static CustomPunchline Choice(string text, string skin, int player, byte botPriority)
		{
			return new CustomPunchline { skin = skin, botPriority = botPriority, mask = new PlayersMask { value = 1 << player } }.Text(text).Input();
		}

		/// <summary>
		/// A blank 1x1 PNG placeholder.
		/// </summary>
		private static void WriteBlankImage(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		}
		#endregion
	}
}
