/*
 * Checks the text side of the engine: counters and coded words resolved inside dynamic text, coded
 * words revealed by an effect or by a clamped translation index, and the EngineSettings,
 * FictionEngineDebug and CodedWords singletons. The last test covers scenes that hold those
 * singletons and read them before they wake.
 */
using Xunit;

using UnityEngine;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;
using FictionEngine.Engine.Generators;

using static StoryData;

/// <summary>
/// E5-E7: dynamic text, coded words and the engine settings.
/// </summary>
public class TextTests : EngineTest
{
    [Fact]
    public void DynamicTextResolvesCountersAndCodedWordsAndDropsUnknownMarkup()
    {
        // There are three tags: a counter (gold), a coded word (ship) and an unknown kind 7. The
        // first becomes the counter's value and the second its coded form, upper-cased in cyan.
        // The third vanishes, while <b> passes through untouched.
        Punchline line = Obj("Start").Set("m_text", "<c " + H("counter") + " gold > <b>and</b> <c " + H("coded") + " ship ><c 7 x >!").Set("m_hasDynamicText", true);
        Story story = Load(4, line);

        // gold is undeclared, so this update sets it to 3.
        story.UpdateCounter(H("gold"), 3, false, '+');

        Assert.Equal("3 <b>and</b> <color=#00FFFF>" + CodedWords.instance.GetWordValue("ship").ToUpper() + "</color>!", story.MoveNext()[0].ToString());
    }

    [Fact]
    public void CodedWordsAreCodedUntilATranslationIsRevealed()
    {
        Story story = Load(4, Obj("Start").Effects(new UpdateCodedWord { key = "ship", index = 1 }));

        string coded = CodedWords.instance.GetWordValue("ship");
        // Before the reveal, ship reads as a coded word of 6 to 13 letters or hyphens.
        Assert.Matches("^[A-Za-z-]{6,13}$", coded);

        story.Pick(0);

        Assert.Equal("starship", CodedWords.instance.GetWordValue("ship"));
        Assert.Equal(new[] { "ship", "friend" }, System.Array.ConvertAll(CodedWords.Get(), w => w.key));
    }

    [Fact]
    public void TranslationIndexIsClamped()
    {
        new Story("demo", 0, 4);

        // -1 clamps to ship's first translation and 7 to friend's last.
        CodedWords.instance.UpdateTraduction("ship", -1);
        CodedWords.instance.UpdateTraduction("friend", 7);

        Assert.Equal("vessel friend", CodedWords.instance.GetWordValue("ship") + " " + CodedWords.instance.GetWordValue("friend"));
    }

    [Fact]
    public void EngineSettingsLoadAndDebugRecordsEachStory()
    {
        Story a = new Story("demo", 0, 4);
        Story b = new Story("demo", 0, 4);

        Assert.Equal(typeof(AlienWordsGenerator), EngineSettings.instance.fields["Coded Words Generator Type"]);
        Assert.Equal(2, EngineSettings.instance.fields["Players"]);
        // Each Story registers itself with the debug singleton, in order of creation.
        Assert.Equal(new IStory[] { a, b }, FictionEngineDebug.instance.stories);
    }

    /// <summary>A scene script whose Awake reads the singletons on its object before their own Awake.</summary>
    private class EarlyReader : MonoBehaviour
    {
        private void Awake()
        {
            // Calls the static instance getter of every component that has one; components without
            // it give null and are skipped.
            foreach (Component c in gameObject.GetComponents<Component>())
                c.GetType().GetProperty("instance")?.GetValue(null);
        }
    }

    /// <summary>
    /// Builds the object inactive so no Awake runs while components are added. Activating it then
    /// wakes them together, with EarlyReader added first.
    /// </summary>
    private static GameObject WakeScene(params System.Type[] singletons)
    {
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        scene.AddComponent<EarlyReader>();
        foreach (System.Type type in singletons)
            scene.AddComponent(type);
        scene.SetActive(true);
        return scene;
    }

    [Fact]
    public void SingletonsInTheSceneStayWhenReadBeforeTheirAwake()
    {
        GameObject engine = WakeScene(typeof(EngineSettings), typeof(FictionEngineDebug));
        Story story = new Story("demo", 0, 4);
        GameObject words = WakeScene(typeof(CodedWords));

        // The early reads must resolve to these scene components rather than leave another
        // instance in place. The story made between the two scenes must be recorded by the scene's
        // debug object.
        Assert.Same(engine.GetComponent<EngineSettings>(), EngineSettings.instance);
        Assert.Same(engine.GetComponent<FictionEngineDebug>(), FictionEngineDebug.instance);
        Assert.Same(words.GetComponent<CodedWords>(), CodedWords.instance);
        Assert.Equal(new IStory[] { story }, FictionEngineDebug.instance.stories);
    }
}
