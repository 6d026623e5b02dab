// A stand-in for the Unity engine (not the engine itself): application, time, input, screen, logging, attributes and small helpers.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The application; its persistent data folder is set by the host (a temporary folder by default).</summary>
    public static partial class Application
    {
        private static string s_persistentDataPath;

        public static event Action<string, string, LogType> logMessageReceived;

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

        public static string temporaryCachePath
        {
            get { return persistentDataPath; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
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

        internal static void Log(string message, LogType type)
        {
            if (logMessageReceived != null)
                logMessageReceived(message, "", type);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11,
        IPhonePlayer = 8
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    /// <summary>Writes to the console.</summary>
    public static partial class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(string.Format(format, args), LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(string.Format(format, args), LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(string.Format(format, args), LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception, LogType.Exception);
        }

        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
                Console.WriteLine(text);
            else
                Console.Error.WriteLine(type + ": " + text);
            Application.Log(text, type);
        }
    }

    /// <summary>Frame time, set by the host's frames.</summary>
    public static partial class Time
    {
        public static float deltaTime = 1f / 60f;
        public static float time;
        public static int frameCount;
        public static float timeScale = 1f;

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return time; }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Return = 13
    }

    /// <summary>Keys the host releases with Host.KeyUp.</summary>
    public static partial class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> s_keysUp = new System.Collections.Generic.HashSet<KeyCode>();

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

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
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
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }

        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return ToHtmlStringRGB(color) + c.a.ToString("X2");
        }

        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = Color.white;
            string h = html.TrimStart('#');
            uint v;
            if ((h.Length != 6 && h.Length != 8) || !uint.TryParse(h, System.Globalization.NumberStyles.HexNumber, null, out v))
                return false;
            if (h.Length == 6)
                v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public partial struct LayerMask
    {
        private static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value;

        /// <summary>The built-in layers' indices; -1 for any other name.</summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_layers, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_layers.Length ? s_layers[layer] : "";
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    #region Yield instructions
    public partial class YieldInstruction
    {
    }

    /// <summary>Makes a coroutine wait this many seconds of frame time.</summary>
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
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
        private bool m_done;

        public bool allowSceneActivation = true;
        public int priority;
        public event Action<AsyncOperation> completed;

        public bool isDone
        {
            get { return m_done; }
        }

        public float progress { get; internal set; }

        internal void Finish()
        {
            m_done = true;
            progress = 1f;
            if (completed != null)
                completed(this);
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
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract partial class PropertyAttribute : Attribute
    {
    }

    public partial class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public partial class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute() : this(8f)
        {
        }

        public SpaceAttribute(float height)
        {
            this.height = height;
        }
    }

    public sealed partial class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public partial class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
    public partial class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class DisallowMultipleComponent : Attribute
    {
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
