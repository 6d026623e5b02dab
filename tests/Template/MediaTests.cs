/*
 * Checks what the demo's "Off." choice does to media: it changes the background, the character and
 * the music, plays a sound, then shows a kinematic followed by a picture. It also checks when
 * background changes pause the queue and how changes during recovery apply. The constructor finds
 * the queue, background, character layer and music manager in the scene already present, and the
 * tests share these through fields. Off plays the two choices that lead to the change and runs
 * enough frames for the new background to be in place. Musics lists the playing child channels,
 * which is how the cross-fade is observed.
 */
using System.Linq;

using Xunit;

using UnityEngine;
using UnityEngine.UI;

using FictionEngine.Game;
using FictionEngine.Template.Classic;

/// <summary>
/// T7-T9: the demo's "Off." changes background, character and music and plays a kinematic, then
/// shows a picture; then the background's rules and the cross-fade.
/// </summary>
public class MediaTests : GameTest
{
    private readonly Queue m_queue;
    private readonly Background m_background;
    private readonly BackgroundItem m_character;
    private readonly MusicManager m_music;

    public MediaTests()
    {
        // Found once per test instance; each test gets its own instance, so each gets a fresh
        // lookup.
        m_queue = Object.FindObjectOfType<Queue>();
        m_background = GameObject.Find("Background").GetComponent<Background>();
        m_character = GameObject.Find("Character").GetComponent<BackgroundItem>();
        m_music = Object.FindObjectOfType<MusicManager>();
    }

    /// <summary>Chooses "I'm ready." then "Off.", and runs frames until the background has changed.</summary>
    private void Off()
    {
        Choose(1);
        Host.Click(DemoScene.Choices()[1]);
        // Ninety frames are enough for the background change to complete.
        Host.Frames(90);
    }

    /// <summary>The music channels playing.</summary>
    private AudioSource[] Musics()
    {
        // Leaves out the manager's own AudioSource, the one that plays the sound, so only music
        // channels are counted.
        return m_music.GetComponentsInChildren<AudioSource>().Where(s => s.gameObject != m_music.gameObject && s.isPlaying).ToArray();
    }

    [Fact]
    public void ABackgroundChangeShowsItsNameAndWaitsForATapBeforeTheCharacterChanges()
    {
        Off();

        Assert.Equal("Backgrounds/Night", m_background.last);
        Assert.Equal("The harbour at night", Object.FindObjectOfType<BackgroundName>().GetComponentInChildren<Text>().text);
        Assert.Contains("Player Input", DemoScene.Feedbacks());
        // The character is still unset: the change after the background waits for a tap.
        Assert.Equal(string.Empty, m_character.last);

        DemoScene.Tap();
        Host.Frames(60);
        Assert.Equal("Characters/Jo", m_character.last);
        Assert.Null(Object.FindObjectOfType<BackgroundName>());
        // The tap removes the name overlay and the player-input feedback.
        Assert.DoesNotContain("Player Input", DemoScene.Feedbacks());
    }

    [Fact]
    public void MusicCrossFadesToTheNewOneAndASoundPlaysBesideIt()
    {
        Assert.Equal(new[] { "Harbour" }, Musics().Select(s => s.clip.name));
        Assert.Equal(1f, Musics()[0].volume);

        Off();
        // The sound plays on the manager's own source, apart from the music channels.
        Assert.Equal("Thunder", m_music.GetComponent<AudioSource>().clip.name);

        DemoScene.Tap();
        Host.Frames(60);
        // Sorted by clip name, so index 0 is Harbour and index 1 is Storm.
        AudioSource[] halfway = Musics().OrderBy(s => s.clip.name).ToArray();
        Assert.Equal(new[] { "Harbour", "Storm" }, halfway.Select(s => s.clip.name));
        Assert.InRange(halfway[1].volume, 0.4f, 0.6f);
        // Halfway through the cross-fade both channels are near half volume.
        Assert.InRange(halfway[0].volume, 0.4f, 0.6f);
        Assert.True(halfway[1].loop);

        Host.Frames(90);
        Assert.Equal(new[] { "Storm" }, Musics().Select(s => s.clip.name));
        // After 150 frames in all, only the new music plays, at full volume.
        Assert.Equal(1f, Musics()[0].volume);
    }

    [Fact]
    public void AKinematicHoldsTheQueueUntilItHasFadedOutThenThePictureShows()
    {
        Off();
        DemoScene.Tap();
        Host.Frames(30);

        Image shot = Object.FindObjectOfType<KinematicsLoader>().GetComponentInChildren<Image>();
        Assert.Equal("Storm", shot.sprite.name);
        RectTransform footprint = (RectTransform)shot.transform.parent;
        // The picture's frame is 40 narrower than the area that holds it.
        Assert.Equal(footprint.rect.width + 40, ((RectTransform)footprint.parent).rect.width);
        // The picture waits while the kinematic holds the queue.
        Assert.DoesNotContain("[picture Lighthouse]", Flow());

        Host.Frames(60);
        Assert.Null(Object.FindObjectOfType<KinematicsLoader>().GetComponentInChildren<Image>());
        // Once the kinematic has faded out, the picture and the next line follow in order.
        Assert.Equal(new[] { "[picture Lighthouse]", "Mara: Good. See you on the other side." }, Flow().Skip(Flow().Count - 2));
    }

    [Fact]
    public void OnlyALaterChangeToAnotherPathPausesTheQueueUntilTheTransitionEnds()
    {
        BackgroundAnimation animation = m_background.GetComponent<BackgroundAnimation>();
        // As without the Data/Backgrounds resource: the name overlay shows no name.
        Host.SetField(m_background, "m_names", null);

        Assert.False(animation.transitioning);
        Assert.Null(Object.FindObjectOfType<BackgroundName>());
        // Harbour is already the current path, so this change does not pause the queue.
        m_background.Change("Backgrounds/Harbour");
        Assert.False(m_queue.pause);

        m_background.Change("Backgrounds/Night");
        // A different path pauses the queue for as long as the transition runs.
        Assert.True(m_queue.pause);
        Assert.True(animation.transitioning);

        Host.Frames(70);
        Assert.False(m_queue.pause);
        Assert.False(animation.transitioning);

        // A change to the background named None ends at the switch.
        Sprite none = Object.Instantiate(Resources.Load<Sprite>("Backgrounds/Night"));
        none.name = "None";
        Host.Register("Backgrounds/None", none);
        m_background.Change("Backgrounds/None");
        Host.Frames(70);
        Assert.False(m_queue.pause);
        Assert.False(animation.transitioning);
    }

    [Fact]
    public void AChangeDuringRecoveryIsAppliedAfterItWithoutATransition()
    {
        m_queue.OnStartRecovery();
        m_background.OnStartRecovery();
        // The change is queued during recovery, and the background keeps Harbour until recovery
        // ends.
        m_queue.Add(Animator.StringToHash("ChangeBackground"), "Backgrounds/Night");
        Assert.Equal("Backgrounds/Harbour", m_background.last);

        m_background.OnEndRecovery();
        Assert.Equal("Backgrounds/Night", m_background.last);
        Assert.False(m_queue.pause);
        // The change applied at the end of recovery runs no transition and leaves the queue
        // running.
        Assert.False(m_background.GetComponent<BackgroundAnimation>().transitioning);

        // A later recovery with no change leaves the hidden background hidden.
        m_background.Hide();
        m_background.OnStartRecovery();
        m_background.OnEndRecovery();
        // The background stays hidden because nothing changed it during recovery.
        Assert.Equal(string.Empty, m_background.last);
    }
}
