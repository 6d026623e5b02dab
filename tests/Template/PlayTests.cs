/*
 * Drives the classic template in the demo scene through the GameTest helpers and checks what the
 * player sees. Each test plays with Choose, clicks, taps and Host.Frames, then compares the
 * message flow and the offered choices with expected text. m_start is the opening flow that
 * several tests compare against or extend. The last test locks save.bytes so that saving fails,
 * then checks that the choice is rolled back and that a later choice saves only its own step.
 */
using System.IO;
using System.Linq;

using Xunit;

using UnityEngine;

using FictionEngine.Engine;
using FictionEngine.Game;
using FictionEngine.Template.Classic;

/// <summary>
/// T1-T3: the game starts from the example's scene and the demo story plays offline; then the
/// queue, the buttons and the save error, whose cancelled choice leaves the save.
/// </summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// The two lines shown before the first choice; a choice's own message is added after these as
    /// "&gt; " plus the choice text.
    /// </summary>
    private static readonly string[] m_start = { "Mara: The storm is coming. Are you ready?", "Night falls over the harbour." };

    [Fact]
    public void StartConfiguresTheTemplateAndStartsTheStory()
    {
        Buttons buttons = Object.FindObjectOfType<Buttons>();

        // Passing true also counts inactive buttons, so this is the template's full pool of four,
        // the cap checked again at the end of ButtonsShowAtMostTheirNumberAndHideOnClick.
        Assert.Equal(4, buttons.GetComponentsInChildren<FictionButton>(true).Length);
        Assert.Equal("Backgrounds/Harbour", GameObject.Find("Background").GetComponent<BackgroundItem>().last);
        Assert.Equal("Characters/Mara", GameObject.Find("Character").GetComponent<BackgroundItem>().last);
        Assert.Equal(m_start, Flow());
        Assert.Equal(new[] { "I'm ready.", "Not yet." }, Choices());
    }

    [Fact]
    public void AChoiceAddsThePlayersMessageAndTheStoryGoesOnToItsDeadEnd()
    {
        // Choose takes a 1-based position: 2 picks "Not yet." from the opening choices, and the
        // next 1 picks "On.".
        Choose(2);
        Choose(1);

        Assert.Equal(m_start.Concat(new[] { "> Not yet.", "Mara: Then Jo decides who steers.", "Jo: I'll take the helm.", "Mara: Lights on or off?", "> On.", "Mara: Good. See you on the other side." }), Flow());
        Assert.Equal(new[] { "Back to the checkpoint" }, Choices());
    }

    [Fact]
    public void TheOtherPlayersTurnIsChosenByBotPriority()
    {
        Choose(1);

        Assert.Contains("Jo: I'll take the helm.", Flow());
        Assert.DoesNotContain("Jo: I'm staying ashore.", Flow());
        Assert.Equal(new[] { "On.", "Off." }, Choices());
    }

    [Fact]
    public void TheBotAlsoChoosesWhenNoChoiceIsACustomPunchline()
    {
        string save = Application.persistentDataPath;
        // A four-node story linked by m_children indexes: start (tagged Start) leads to the
        // player's line (mask 1), then to Jo's node (mask 2, pointing at 3), then to Mara's
        // closing line with no children.
        CustomPunchline start = new CustomPunchline { skin = "Mara" }.Set("m_hashedTags", new[] { new Tag { hash = StoryData.H("Start") } }).Set("m_children", new[] { 1 }).Set("m_text", "Mara: Ready?");
        CustomPunchline mine = new CustomPunchline { skin = "Player", mask = new PlayersMask { value = 1 } }.Set("m_children", new[] { 2 }).Set("m_text", "Go.").Set("m_isPlayerInput", true);
        Punchline jo = StoryData.Obj("", 3).Input();
        jo.mask = new PlayersMask { value = 2 };
        Host.Reset();
        // The reset is undone for the save folder so the rebuilt scene keeps using the same
        // persistentDataPath.
        Application.persistentDataPath = save;
        StoryData.Register("harbour", start, mine, jo, new CustomPunchline { skin = "Mara" }.Set("m_children", new int[0]).Set("m_text", "Mara: Off we go."));
        DemoScene.Build(TestPaths.resources);
        Host.Frames(30);

        Choose(1);

        // Jo's node adds nothing to the flow, yet the story still reaches index 3 with no choice
        // shown.
        Assert.Equal(new[] { "Mara: Ready?", "> Go.", "Mara: Off we go." }, Flow());
    }

    [Fact]
    public void QueueHandsEventsOnInOrderAndHoldsWhilePausedOrWaitingForTheTap()
    {
        Queue queue = Object.FindObjectOfType<Queue>();
        int message = Animator.StringToHash("AddSystemMessage");

        // While paused, all three events stay queued, so five frames leave the flow at m_start.
        queue.pause = true;
        queue.Add(message, "a", "");
        queue.Add(Animator.StringToHash("AfterChangeBackground"));
        queue.Add(message, "b", "");
        Host.Frames(5);
        Assert.Equal(m_start, Flow());

        queue.pause = false;
        // Unpaused, "a" is handed on, then the queue holds behind the Input Required feedback; "b"
        // follows only after the tap.
        Host.Frames(5);
        Assert.Equal("a", Flow().Last());
        Assert.Contains("Input Required(Clone)", DemoScene.Feedbacks());

        DemoScene.Tap();
        Host.Frames(30);
        Assert.Equal("b", Flow().Last());
        Assert.DoesNotContain("Input Required(Clone)", DemoScene.Feedbacks());
    }

    [Fact]
    public void ButtonsShowAtMostTheirNumberAndHideOnClick()
    {
        Buttons buttons = Object.FindObjectOfType<Buttons>();

        // Only two buttons are active because the opening offers two choices.
        Assert.Equal(2, buttons.GetComponentsInChildren<FictionButton>().Length);

        Host.Click(DemoScene.Choices()[0]);
        Assert.False(buttons.visible);

        Host.Frames(60);
        // Five choices are offered to a pool of four buttons, so only four are shown.
        buttons.SetButtons(Enumerable.Range(0, 5).Select(i => (IFictionObject)new CustomPunchline()).ToArray());
        Assert.Equal(4, buttons.GetComponentsInChildren<FictionButton>().Length);
    }

    [Fact]
    public void ASaveErrorCancelsTheChoiceAndShowsThePopup()
    {
        // FileShare.None keeps save.bytes locked while the choice runs, so its save cannot be
        // written.
        using (new FileStream(Path.Combine(Application.persistentDataPath, "save.bytes"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
        {
            Choose(1);
        }

        Assert.Contains("save.bytes", DemoScene.PopupText());
        // The flow and the choices are as before the click, so the failed choice was cancelled.
        Assert.Equal(m_start, Flow());
        Assert.Equal(new[] { "I'm ready.", "Not yet." }, Choices());

        // The cancelled choice's step is not saved with the next one.
        Host.Click(GameObject.Find("ok").GetComponent<UnityEngine.UI.Button>());
        Host.Frames(30);
        Choose(1);
        Helper.Utilities.DataManager.LoadBinaryData(Path.Combine(Application.persistentDataPath, "save.bytes"), out GameData data);
        Assert.Equal(new[] { 2, 5 }, data.path.ToArray());
    }
}
