using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using FictionEngine.Game;

/// <summary>
/// A fresh start of the game from the example's scene, with its save in a new folder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        DemoScene.Build(TestPaths.resources);
        Host.Frames(30);
    }

    /// <summary>The flow's messages in order.</summary>
    protected static List<string> Flow()
    {
        return DemoScene.Messages().SelectMany(chunk => chunk).ToList();
    }

    /// <summary>The texts of the choices offered.</summary>
    protected static List<string> Choices()
    {
        return DemoScene.Choices().Select(b => b.GetComponentInChildren<Text>().text).ToList();
    }

    /// <summary>Clicks a choice (from 1), then runs a second of frames.</summary>
    protected static void Choose(int choice)
    {
        Host.Click(DemoScene.Choices()[choice - 1]);
        Host.Frames(60);
    }
}
