using System;
using System.IO;

using Xunit;

// The Unity stand-in keeps one scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Folders of the repository, found from the test assembly's folder.
/// </summary>
internal static class TestPaths
{
    public static readonly string root = FindRoot();

    /// <summary>The game's Resources folder (a Unity project's Assets/Resources).</summary>
    public static string resources
    {
        get { return Path.Combine(root, "003_FictionEngine", "Resources"); }
    }

    private static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);

        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "FictionEngine.slnx")))
            dir = dir.Parent;

        return dir.FullName;
    }
}
