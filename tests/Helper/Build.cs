using System.Collections;

using UnityEngine;

namespace HelperTests
{
    /// <summary>
    /// Builds objects as a scene holds them; a hierarchy built inactive wakes when activated, after
    /// its fields are set.
    /// </summary>
    internal static class Build
    {
        /// <summary>Starts a test from a fresh stand-in reading the game's Resources folder.</summary>
        public static void Fresh()
        {
            Host.Reset();
            Host.resourcesPath = TestPaths.resources;
        }

        /// <summary>A UI object of the given size under parent.</summary>
        public static RectTransform Rect(string name, Transform parent, float width = 100f, float height = 40f)
        {
            RectTransform rt = new GameObject(name).AddComponent<RectTransform>();
            rt.SetParent(parent, false);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            return rt;
        }

        /// <summary>A UI object holding a component of type T.</summary>
        public static T Ui<T>(string name, Transform parent, float width = 100f, float height = 40f) where T : Component
        {
            return Rect(name, parent, width, height).gameObject.AddComponent<T>();
        }

        /// <summary>An inactive root, to be filled then woken with SetActive(true).</summary>
        public static GameObject Inactive(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>Animation parameters as the library's callers pass them.</summary>
        public static Hashtable Args(params object[] pairs)
        {
            Hashtable table = new Hashtable();
            for (int i = 0; i < pairs.Length; i += 2)
                table.Add(pairs[i], pairs[i + 1]);
            return table;
        }
    }
}
