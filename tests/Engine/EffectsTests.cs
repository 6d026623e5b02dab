/*
 * Builds small stories whose Start object carries tag, counter or turn effects, picks Start
 * through the EngineTest helpers and checks the choices or counter values that follow. The effects
 * run in list order, so each one sees what the earlier ones left, and the asserts trace that
 * order.
 */
using System.Linq;

using Xunit;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;

using static StoryData;

/// <summary>
/// E2-E4: the tag, counter and turn effects, played by Story.Select.
/// </summary>
public class EffectsTests : EngineTest
{
    [Fact]
    public void TagEffectsChangeTheTagsOfThePlayers()
    {
        PlayersMask all = new PlayersMask();

        // After Start, a and b come on and b goes off, so a stays. c is removed by
        // DeactivateTagsAmongst, whose number 3 covers its only tag. Exactly one of d and e comes
        // on, so only one of objects 4 (d !e) and 5 (e !d) can pass, and 6 (d e) never does.
        Story story = Load(9,
            Obj("Start", 1, 2, 3, 4, 5, 6).Effects(
                new ActivateTags { hashedTags = Hs("a", "b"), mask = all },
                new DeactivateTags { hashedTags = Hs("b"), mask = all },
                new ActivateTagsRandom { hashedTags = Hs("c"), percent = 1, mask = all },
                new DeactivateTagsRandom { hashedTags = Hs("a"), percent = -1, mask = all },
                new ActivateTagsAmongst { hashedTags = Hs("d", "e"), number = 1, mask = all },
                new DeactivateTagsAmongst { hashedTags = Hs("c"), number = 3, mask = all }),
            Obj("a"), Obj("b"), Obj("c"), Obj("d !e"), Obj("e !d"), Obj("d e"));

        int[] next = story.Pick(0).Next();

        // Object 1 (a) passes and 2 (b) and 3 (c) don't, so a must survive DeactivateTagsRandom at
        // percent -1.
        Assert.Equal(2, next.Length);
        Assert.Equal(1, next[0]);
        Assert.Contains(next[1], new[] { 4, 5 });
    }

    [Fact]
    public void CounterEffectsDeclareUpdateAndRemoveCounters()
    {
        // Worked values: c is 5+10, clamped to its max 6. l is 9+1, past max 9, so it loops to 0.
        // m is 0-1, so it loops to 9. n is 5*6=30, then 30÷4=7 in whole numbers. e is set to 8,
        // and gone is removed.
        Story story = Load(9, Obj("Start").Effects(
            new ActivateCounter { hash = H("n"), effectValue = 5 },
            new ActivateCounter { hash = H("c"), effectValue = 5, behavior = 'c', min = 0, max = 6 },
            new UpdateCounter { hash = H("c"), effectValue = 10, operatorToUse = '+' },
            new ActivateCounter { hash = H("l"), effectValue = 9, behavior = 'l', max = 9 },
            new UpdateCounter { hash = H("l"), effectValue = 1, operatorToUse = '+' },
            new UpdateCounter { hash = H("copy"), effectValue = H("c"), valueIsCounter = true, operatorToUse = '+' },
            new ActivateCounter { hash = H("m"), effectValue = 0, behavior = 'l', max = 9 },
            new UpdateCounter { hash = H("m"), effectValue = 1, operatorToUse = '-' },
            new UpdateCounter { hash = H("n"), effectValue = H("c"), valueIsCounter = true, operatorToUse = '*' },
            new UpdateCounter { hash = H("n"), effectValue = 4, operatorToUse = '÷' },
            new UpdateCounter { hash = H("new"), effectValue = 2, operatorToUse = '*' },
            new ActivateCounter { hash = H("e"), effectValue = 1 },
            new UpdateCounter { hash = H("e"), effectValue = 8, operatorToUse = '=' },
            new ActivateCounter { hash = H("gone"), effectValue = 1 },
            new DeactivateCounters { hashedCounters = Hs("gone") }));

        story.Pick(0);

        // An update of an undeclared counter takes the value whatever the operator: new gets 2
        // from '*' 2, and copy gets c's 6. A removed counter reads -1.
        Assert.Equal(new[] { 6, 0, 9, 7, 2, 8, -1, 6 }, new[] { "c", "l", "m", "n", "new", "e", "gone", "copy" }.Select(n => story.GetCounterValue(H(n))));
    }

    [Fact]
    public void TurnEffectsDelayKeepThePlayerLimitChoicesAndLoadFiles()
    {
        // d is updated with a delay of two, and the player switch after Start is held back.
        Story story = Load(9,
            Obj("Start", 1).Input().Effects(new UpdateCounter { hash = H("d"), effectValue = 1, delayed = 2 }, new PreventPlayerSwitch()),
            Obj("", 2, 3).Input().Effects(new SetMaxPunchlines { number = 1 }),
            Obj("").Effects(new LoadFile { file = "demo" }), Obj(""));

        Assert.Equal(0, story.Pick(0).currentPlayer);
        Assert.Equal(-1, story.GetCounterValue(H("d")));
        // SetMaxPunchlines 1 cuts the choices 2 and 3 down to 2, and this time the turn passes to
        // player 1.
        Assert.Equal(new[] { 2 }, story.Pick(1).Next());
        Assert.Equal(1, story.currentPlayer);
        Assert.Equal(-1, story.GetCounterValue(H("d")));

        // LoadFile reloads demo, whose first object is a Node. By now the delayed update has
        // landed, and the counter outlives the load.
        Assert.Equal(new[] { 0 }, story.Pick(2).Next());
        Assert.Equal(1, story.GetCounterValue(H("d")));
        Assert.IsType<Node>(story.fictionObjects[0]);
    }
}
