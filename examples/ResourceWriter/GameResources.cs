using System.IO;
using System.Linq;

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
	/// settings, the demo story and its blank placeholder images and silent sounds.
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
		/// the player chooses again: "On." is a dead end that offers the checkpoint made before Jo's
		/// turn, "Off." launches the ending. The music starts with the first line, thunder sounds
		/// with the question of the lights, and "Off." changes background, character and music,
		/// plays a kinematic and shows a picture.
		/// </summary>
		public static void WriteStory(string resources)
		{
			StoryBuilder.Write(Path.Combine(resources, "Fiction Engine", "Stories", story + "_0.bytes"),
				new Node().Tags("Start").Children(1),
				Line("Mara: The storm is coming. Are you ready?", "Mara").Children(2, 3).Effects(new AddNeutralMessage { skin = "Narrator", mask = new PlayersMask() }.Set("m_text", "Night falls over the harbour."), new ChangeMusic { music = "Harbour" }),
				Choice("I'm ready.", "Player", 0, 128).Children(4),
				Choice("Not yet.", "Player", 0, 128).Children(4),
				Line("Mara: Then Jo decides who steers.", "Mara").Children(5, 6).Effects(new CreateCheckpoint { name = "Helm" }, new SetActiveCheckpoint { name = "Helm" }),
				Choice("Jo: I'll take the helm.", "Jo", 1, 200).Children(7),
				Choice("Jo: I'm staying ashore.", "Jo", 1, 10).Children(7),
				Line("Mara: Lights on or off?", "Mara").Children(8, 9).Effects(new PlaySound { sound = "Sounds/Thunder" }),
				Choice("On.", "Player", 0, 128).Children(10),
				Choice("Off.", "Player", 0, 128).Children(10).Effects(
					new ChangeBackground { background = "Night" },
					new ChangeCharacter { character = "Jo" },
					new ChangeMusic { music = "Storm" },
					new PlayKinematic { kinematic = "Storm" },
					new AddPicture { picture = "Lighthouse", skin = "Mara" },
					new LaunchEnding()),
				Line("Mara: Good. See you on the other side.", "Mara"));

			WriteBlankImage(Path.Combine(resources, "Backgrounds", "Harbour.png"));
			WriteBlankImage(Path.Combine(resources, "Characters", "Mara.png"));
			WriteBlankImage(Path.Combine(resources, "Backgrounds", "Night.png"));
			WriteBlankImage(Path.Combine(resources, "Characters", "Jo.png"));
			WriteBlankImage(Path.Combine(resources, "Pictures", "Lighthouse.png"));
			WriteBlankImage(Path.Combine(resources, "Kinematics", "Storm.png"));
			WriteSilence(Path.Combine(resources, "Musics", "Harbour.wav"), 4000);
			WriteSilence(Path.Combine(resources, "Musics", "Storm.wav"), 4000);
			WriteSilence(Path.Combine(resources, "Sounds", "Thunder.wav"), 1600);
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

		/// <summary>
		/// A silent WAV placeholder: 8 kHz, 8-bit mono, the given number of samples.
		/// </summary>
		private static void WriteSilence(string path, int samples)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
			{
				writer.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + samples);
				writer.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(8000);
				writer.Write(8000);
				writer.Write((short)1);
				writer.Write((short)8);
				writer.Write(System.Text.Encoding.ASCII.GetBytes("data"));
				writer.Write(samples);
				writer.Write(Enumerable.Repeat((byte)128, samples).ToArray());
			}
		}
		#endregion
	}
}
