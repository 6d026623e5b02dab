/*
 * Covers two buttons of the example scene, run through GameTest. ShowAchievements signs in through
 * Unity's Social API and opens the achievements screen, which Host counts; a failed sign-in opens
 * nothing. The hide button fades the classic interface out and back in, and while it is hidden
 * choices do not respond. A popup disables the button until it is answered.
 */
using Xunit;

using UnityEngine;
using UnityEngine.UI;

using Helper.Utilities;
using FictionEngine.Game;

/// <summary>
/// T11-T12: the achievements action and the hide-interface button of the example's scene.
/// </summary>
public class AchievementsTests : GameTest
{
    private static CanvasGroup Interface()
    {
        // The classic interface's CanvasGroup; its alpha shows whether the interface is hidden.
        return GameObject.Find("Classic(Clone)").GetComponent<CanvasGroup>();
    }

    [Fact]
    public void TheAchievementsActionSignsInAndShowsTheAchievements()
    {
        Assert.Equal("(achievements screen opened)", DemoScene.ShowAchievements());
        Assert.True(UnityEngine.Social.localUser.authenticated);
        Assert.Equal(1, Host.achievementsShown);
    }

    [Fact]
    public void NoAchievementsScreenWhenSignInFails()
    {
        // Makes sign-in fail for this test.
        Host.socialSignIn = false;

        DemoScene.ShowAchievements();

        Assert.Equal(0, Host.achievementsShown);
    }

    [Fact]
    public void TheButtonHidesTheInterfaceWhichThenTakesNoClickAndShowsItAgain()
    {
        Assert.Equal("(interface hidden)", DemoScene.HideInterface());
        Host.Frames(30);
        Assert.Equal(0f, Interface().alpha);
        Choose(1);
        // While hidden, the interface ignores the choice, so the reply never reaches the flow.
        Assert.DoesNotContain("> I'm ready.", Flow());

        Assert.Equal("(interface shown)", DemoScene.HideInterface());
        Host.Frames(30);
        Assert.Equal(1f, Interface().alpha);
        Choose(1);
        Assert.Contains("> I'm ready.", Flow());
    }

    [Fact]
    public void TheButtonIsDisabledWhileAPopupShowsAndEnabledOnceAnswered()
    {
        Button button = Object.FindObjectOfType<HideGUIButton>().GetComponent<Button>();

        Popup.instance.Activate("Save failed");
        // The button is disabled as soon as the popup appears, before any frame.
        Assert.False(button.interactable);

        Host.Click(GameObject.Find("ok").GetComponent<Button>());
        Assert.True(button.interactable);

        Popup.instance.Activate("Retry?", Popup.Type.ValidationBox, null);
        Assert.False(button.interactable);

        Host.Click(GameObject.Find("cancel").GetComponent<Button>());
        Assert.True(button.interactable);
    }
}
