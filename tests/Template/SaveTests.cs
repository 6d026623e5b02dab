using System.IO;
using System.Linq;

using Xunit;

using UnityEngine;

using Helper.Utilities;

using FictionEngine.Adjustable;
using FictionEngine.Engine;
using FictionEngine.Game;
using FictionEngine.Template.Classic;

/// <summary>
/// T4-T6: save and resume, checkpoints (the dead end resets the path) and the ending from the
/// example's scene; then checkpoints during recovery and removeSaveAtStart.
/// </summary>
public class SaveTests : GameTest
{
    private static readonly string[] m_checkpoint = { "Mara: The storm is coming. Are you ready?", "Night falls over the harbour.", "> I'm ready.", "Mara: Then Jo decides who steers.", "Jo: I'll take the helm.", "Mara: Lights on or off?" };

    private static string PathOf(string name)
    {
        // Save files sit in persistentDataPath as name plus ".bytes", for example "save" and
        // "Helm".
        return Path.Combine(Application.persistentDataPath, name + ".bytes");
    }

    /// <summary>The path in the save file.</summary>
    private static int[] SavedPath()
    {
        GameData data;

        DataManager.LoadBinaryData(PathOf("save"), out data);

        return data.path.ToArray();
    }

    /// <summary>Quits and starts the game again on the same save folder, then runs a few frames.</summary>
    private static void Restart(bool removeSaveAtStart = false)
    {
        string save = Application.persistentDataPath;

        Host.Reset();
        Application.persistentDataPath = save;
        ((GameLoaderData)EngineSettings.instance.fields["Loader Data"]).removeSaveAtStart = removeSaveAtStart;
        DemoScene.Build(TestPaths.resources);
        Host.Frames(3);
    }

    [Fact]
    public void EachChoiceIsSavedAndARestartReplaysItBehindTheRecoveryScreen()
    {
        // A player setting stored before the restart must still be there once the replay ends.
        PlayerSettings.instance.Add("Name1", "Ann");
        Choose(1);
        Assert.Equal(new[] { 2, 5 }, SavedPath());

        Restart();
        // The recovery screen is up while the saved path {2, 5} replays, and it is gone after 90
        // frames.
        Assert.Contains("Recovery", DemoScene.Feedbacks());

        Host.Frames(90);
        Assert.DoesNotContain("Recovery", DemoScene.Feedbacks());
        Assert.Equal(m_checkpoint, Flow());
        Assert.Equal(new[] { "On.", "Off." }, Choices());
        Assert.Equal("Ann", PlayerSettings.instance.Get("Name1"));
    }

    [Fact]
    public void TheCheckpointButtonAtADeadEndBringsTheGameBackToTheCheckpoint()
    {
        Choose(1);
        Choose(1);
        Assert.Equal(new[] { "Back to the checkpoint" }, Choices());
        // The dead end resets the path.
        Assert.False(File.Exists(PathOf("save")));

        // The only choice at the dead end is the checkpoint button.
        Choose(1);
        Host.Frames(60);
        Assert.Equal(m_checkpoint, Flow());
        Assert.Equal(new[] { "On.", "Off." }, Choices());
    }

    [Fact]
    public void TheEndingIsShownAtItsDeadEnd()
    {
        Choose(1);
        // "Off." is the branch that leads to the ending after a tap.
        Choose(2);
        Host.Frames(30);
        DemoScene.Tap();
        Host.Frames(240);

        Assert.Contains("The End", DemoScene.Feedbacks());
        Assert.Empty(Choices());
    }

    [Fact]
    public void NoCheckpointIsWrittenDuringTheRecovery()
    {
        Choose(1);
        // The Helm checkpoint written by the first choice is removed, so any file found after the
        // replay would have been written during recovery.
        File.Delete(PathOf("Helm"));

        Restart();
        Assert.False(File.Exists(PathOf("Helm")));
    }

    [Fact]
    public void RemoveSaveAtStartBeginsANewGame()
    {
        Choose(1);

        // With removeSaveAtStart, the saved path is dropped and play begins again at the opening
        // choices.
        Restart(true);
        Host.Frames(30);
        Assert.Equal(new[] { "I'm ready.", "Not yet." }, Choices());
        Assert.False(File.Exists(PathOf("save")));
    }
}
