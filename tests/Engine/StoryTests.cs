using System.Collections.Generic;

using Xunit;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;

using static StoryData;

/// <summary>
/// E1: walking a story, and the rules MoveNext and Select rest on.
/// </summary>
public class StoryTests : EngineTest
{
    [Fact]
    public void DemoFileWalksFromStartToDeadEnd()
    {
        Story story = new Story("demo", 0, 4);
        List<string> walk = new List<string>();

        for (IFictionObject[] next = story.MoveNext(); next.Length > 0; next = story.MoveNext())
        {
            walk.Add(next.Length + " " + next[0]);
            story.Select(next[0]);
        }

        Assert.Equal(new[] { "1 FictionEngine.Engine.Node", "1 Hello? Can anyone hear me?", "2 Loud and clear.", "1 That is call number 1 today.", "1 Then listen carefully." }, walk);
        Assert.Equal(1, story.currentPlayer);
    }

    [Fact]
    public void TagConditionsSkipStartAndHonourInverseAndBanishedTags()
    {
        Story story = Load(9,
            Obj("Start", 1, 2, 3, 4, 5).Effects(
                new ActivateTags { hashedTags = H("x"), mask = new PlayersMask() },
                new BanishTags { hashedTags = H("y"), mask = new PlayersMask() },
                new ActivateTags { hashedTags = H("y"), mask = new PlayersMask() }),
            Obj("x"), Obj("!x"), Obj("y"), Obj("!y"), Obj("Start"));

        Assert.Equal(new[] { 1, 4, 5 }, story.Pick(0).Next());
    }

    [Fact]
    public void CounterConditionsNeedAnExistingCounterThatMatches()
    {
        Story story = Load(9,
            Obj("Start", 1, 2, 3, 4, 5).Effects(new ActivateCounter { hash = H("g"), effectValue = 3 }),
            Obj("").Counter("g", '=', 3), Obj("").Counter("g", '>', 3), Obj("").Counter("g", '≥', 3).Counter("g", '<', 4),
            Obj("").Counter("g", '≤', 2), Obj("").Counter("h", '<', 0));

        Assert.Equal(new[] { 1, 3 }, story.Pick(0).Next());
    }

    [Fact]
    public void PriorityDropsLowerObjectsThenMaxPunchlinesAndOnlyOnceApply()
    {
        Punchline once = Obj("", 0);
        once.onlyOnce = true;

        Punchline[] objs = { Obj("Start", 1, 2, 3, 4), once, Obj(""), Obj(""), Obj("") };

        for (int i = 1; i < 4; i++)
            objs[i].priority = 1;

        Story story = Load(2, objs);

        Assert.Equal(new[] { 1, 2 }, story.Pick(0).Next());
        Assert.Equal(new[] { 2, 3 }, story.Pick(1).Pick(0).Next());
    }

    [Fact]
    public void MasksChooseThePlayersOfObjectsAndTagEffects()
    {
        Punchline first = Obj("");
        first.mask = new PlayersMask { value = 1 };

        Story story = Load(9,
            Obj("Start", 1, 2, 3).Input().Effects(new ActivateTags { hashedTags = H("t"), mask = new PlayersMask { value = 2 } }),
            first, Obj("t", 3, 4).Input(), Obj("!t"), Obj("t"));

        Assert.Equal(new[] { 2 }, story.Pick(0).Next());
        Assert.Equal(new[] { 3 }, story.Pick(2).Next());
    }
}
