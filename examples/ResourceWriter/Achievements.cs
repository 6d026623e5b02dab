using System.Collections.Generic;
using System.IO;
using Helper.Serialization;
using Helper.Utilities;
using Achievement = Helper.Social.Social.Achievement;

/// <summary>
/// Writes Data/achievements: the game's achievements, ids keyed by the platform's class name.
/// </summary>
internal static class Achievements
{
    #region Public Methods

    /// <summary>
    /// Write the achievements file under the given Resources folder.
    /// </summary>
    public static void Write(string resources)
    {
        Achievement ending = new Achievement { name = "Ending" };
        ending.ids["GameCenterManager"] = "ending";
        Directory.CreateDirectory(Path.Combine(resources, "Data"));
        DataManager.SaveBinaryData(Path.Combine(resources, "Data", "achievements.bytes"), new ObjectsContainer(new object[] { ending }));
    }

    #endregion
}
