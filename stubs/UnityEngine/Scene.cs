// A stand-in for the Unity engine (not the engine itself): scenes are built by the host's registered builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        private readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name
        {
            get { return m_name ?? ""; }
        }
    }

    /// <summary>
    /// Loads scenes registered with Host.RegisterScene: the objects not kept by DontDestroyOnLoad are destroyed, then the
    /// builder runs. A load asked during a frame happens at the frame's end; asked between frames, at once.
    /// </summary>
    public static partial class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        internal static Scene s_active = new Scene("");

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName))
                return;
            if (Runtime.inFrame)
                Runtime.s_pendingScene = () => Load(sceneName);
            else
                Load(sceneName);
        }

        /// <summary>Loads at the end of the current (or next) frame; the operation is then done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
                return null;
            AsyncOperation op = new AsyncOperation();
            Runtime.s_pendingScene = () =>
            {
                Load(sceneName);
                op.Finish();
            };
            return op;
        }

        private static bool Known(string sceneName)
        {
            if (s_scenes.ContainsKey(sceneName))
                return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered with the host.");
            return false;
        }

        private static void Load(string sceneName)
        {
            foreach (GameObject go in Runtime.objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.m_parent == null && !go.m_kept && !go.m_asset)
                    Runtime.DestroyNow(go);
            }
            Runtime.pending.RemoveAll(Object.IsNull);
            s_active = new Scene(sceneName);
            s_scenes[sceneName]();
        }
    }
}
