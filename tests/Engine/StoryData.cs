using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

using FictionEngine.Engine;
using FictionEngine.Engine.Effects;

/// <summary>
/// Fresh host with the game's Resources folder for each engine test.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
        Host.resourcesPath = TestPaths.resources;
    }
}

/// <summary>
/// Story files for the tests, built as the story files hold them: FictionObject's private fields
/// are set by reflection, and the file is registered as the resource "Fiction Engine/Stories/test_0".
/// </summary>
internal static class StoryData
{
    public static int H(string name)
    {
        return Animator.StringToHash(name);
    }

    public static int[] Hs(params string[] names)
    {
        return names.Select(H).ToArray();
    }

    /// <summary>
    /// A punchline with its tag conditions (space separated, "!x" for an inverse tag) and children.
    /// </summary>
    public static Punchline Obj(string tags, params int[] children)
    {
        Tag[] t = tags.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(n => new Tag { hash = H(n.TrimStart('!')), inverse = n[0] == '!' }).ToArray();

        return new Punchline().Set("m_hashedTags", t).Set("m_children", children);
    }

    public static T Set<T>(this T target, string field, object value)
    {
        Type type = target.GetType();

        while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null)
            type = type.BaseType;

        type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).SetValue(target, value);
        return target;
    }

    public static Punchline Input(this Punchline p)
    {
        return p.Set("m_isPlayerInput", true);
    }

    public static Punchline Effects(this Punchline p, params Effect[] effects)
    {
        return p.Set("m_effects", effects);
    }

    public static Punchline Counter(this Punchline p, string name, char symbol, int value)
    {
        Counter[] counters = (p.counters ?? new Counter[0]).Concat(new[] { new Counter { symbol = symbol, value = value }.Set("_hash", H(name)) }).ToArray();

        return p.Set("m_counters", counters);
    }

    /// <summary>
    /// Registers the objects as the story file "test" (language 0) and starts a story on it.
    /// </summary>
    public static Story Load(int maxPunchlines, params FictionObject[] objects)
    {
        Register("test", objects);

        return new Story("test", 0, maxPunchlines);
    }

    /// <summary>
    /// Registers the objects as the story file of this name (language 0).
    /// </summary>
    public static void Register(string file, params FictionObject[] objects)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, new ObjectsContainer { objects = objects });
            Host.Register("Fiction Engine/Stories/" + file + "_0", stream.ToArray());
        }
    }

    /// <summary>
    /// Indexes of the objects MoveNext offers.
    /// </summary>
    public static int[] Next(this Story story)
    {
        return story.MoveNext().Select(o => Array.IndexOf(story.fictionObjects, o)).ToArray();
    }

    /// <summary>
    /// Selects the object at this index and returns the story.
    /// </summary>
    public static Story Pick(this Story story, int index)
    {
        story.Select(story.fictionObjects[index]);
        return story;
    }
}
