using System.IO;

using Helper.Serialization;
using Helper.Utilities;

using Achievement = Helper.Social.Social.Achievement;

namespace FictionEngine.ResourceWriter
{
	/// <summary>
	/// Writes Data/achievements: the game's achievements, their ids keyed by the platform's class name.
	/// </summary>
	public static class Achievements
	{
		#region Achievements
		public static void Write(string path)
		{
			Achievement ending = new Achievement { name = "Ending" };
			ending.ids["GameCenterManager"] = "ending";

			Directory.CreateDirectory(Path.GetDirectoryName(path));
			DataManager.SaveBinaryData(path, new ObjectsContainer(new object[] { ending }));
		}
		#endregion
	}
}
