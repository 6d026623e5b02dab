// A stand-in for the Unity engine (not the engine itself): application, time, input, screen, logging, attributes and small helpers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The application; its persistent data folder is set by the host (a temporary folder by default).</summary>
    public static partial class Application
    {
        private static string s_persistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                    s_persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn-" + Environment.UserName);
                Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
            set { s_persistentDataPath = value; }
        }

        /// <summary>Sends OnApplicationQuit to the scripts and sets Host.quitRequested.</summary>
        public static void Quit()
        {
            foreach (Object o in Runtime.FindAll(typeof(MonoBehaviour)))
                Runtime.Call((MonoBehaviour)o, "OnApplicationQuit");
            Host.quitRequested = true;
        }

        /// <summary>Whether the host registered a scene of that name.</summary>
        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return SceneManagement.SceneManager.s_scenes.ContainsKey(levelName);
        }
    }

    /// <summary>Writes to the console (warnings and errors to the error stream).</summary>
    public static partial class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Frame time, set by the host's frames.</summary>
    public static partial class Time
    {
        public static float deltaTime = 1f / 60f;
        internal static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>Keys the host releases with Host.KeyUp.</summary>
    public static partial class Input
    {
        internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key)
        {
            return s_keysUp.Contains(key);
        }
    }

    /// <summary>A portrait phone screen by default; the host may change it.</summary>
    public static partial class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public partial class Animator : Behaviour
    {
        /// <summary>A fixed hash of a name (FNV-1a over its UTF-16 code units).</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261u;
            foreach (char c in name)
            {
                h ^= c;
                h *= 16777619u;
            }
            return (int)h;
        }
    }

    public static partial class ColorUtility
    {
        /// <summary>"RRGGBB" in upper-case hexadecimal.</summary>
        public static string ToHtmlStringRGB(Color color)
        {
            return Byte(color.r) + Byte(color.g) + Byte(color.b);
        }

        private static string Byte(float f)
        {
            return ((int)Math.Round(Mathf.Clamp01(f) * 255f)).ToString("X2");
        }
    }

    public partial struct LayerMask
    {
        private static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The built-in layers' indices; -1 for any other name.</summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_layers, layerName);
        }
    }

    #region Yield instructions
    public partial class YieldInstruction
    {
    }

    /// <summary>Makes a coroutine wait while keepWaiting is true (checked once a frame).</summary>
    public abstract partial class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>Work done over frames (a scene load); a coroutine yielding it waits until it is done.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        public float progress { get; private set; }

        internal void Finish()
        {
            isDone = true;
            progress = 1f;
        }
    }
    #endregion

    #region Attributes
    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        internal readonly Type m_type;

        public RequireComponent(Type requiredComponent)
        {
            m_type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract partial class PropertyAttribute : Attribute
    {
    }

    public partial class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public partial class SpaceAttribute : PropertyAttribute
    {
    }

    public sealed partial class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
    #endregion
}

namespace UnityEngine.Scripting
{
    /// <summary>Keeps a member from being stripped (nothing is stripped here).</summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public partial class PreserveAttribute : Attribute
    {
    }
}
