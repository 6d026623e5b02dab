// A stand-in for the Unity engine (not the engine itself): assets and the Resources folder, read from disk or registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path: a registered asset first, else a file &lt;Host.resourcesPath&gt;/&lt;path&gt;.&lt;any extension&gt;
    /// (.png/.jpg as Sprite or Texture2D, .wav/.ogg/.mp3 as AudioClip, anything else as TextAsset).
    /// </summary>
    public static partial class Resources
    {
        internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            if (s_registered.TryGetValue(path, out asset) && !Object.IsNull(asset))
            {
                GameObject go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(type))
                    return go.GetComponent(type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            string key = path + "|" + type.FullName;
            if (s_cache.TryGetValue(key, out asset) && !Object.IsNull(asset))
                return asset;
            string file = FindFile(path);
            if (file == null)
                return null;
            asset = Read(file, type);
            if (asset == null)
                return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            s_cache[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            s_cache.Clear();
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        private static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(Host.resourcesPath) || string.IsNullOrEmpty(path))
                return null;
            string full = Path.Combine(Host.resourcesPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string name = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
                    return f;
            }
            return null;
        }

        private static Object Read(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            byte[] bytes = File.ReadAllBytes(file);
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
            {
                Texture2D tex = Texture2D.FromHeader(bytes);
                tex.name = Path.GetFileNameWithoutExtension(file);
                if (type == typeof(Sprite))
                    return Sprite.Create(tex);
                return type.IsAssignableFrom(typeof(Texture2D)) ? tex : null;
            }
            if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
                return type.IsAssignableFrom(typeof(AudioClip)) ? AudioClip.FromFile(bytes, ext) : null;
            return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(bytes) : null;
        }
    }

    /// <summary>A text or binary file from the Resources folder.</summary>
    public partial class TextAsset : Object
    {
        private byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        /// <summary>The bytes read as UTF-8 (a byte-order mark is dropped).</summary>
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
    }

    /// <summary>An image: only its pixel size is known.</summary>
    public partial class Texture2D : Object
    {
        public int width;
        public int height;

        /// <summary>Reads the pixel size from a PNG (IHDR) or JPEG (SOF marker) header.</summary>
        internal static Texture2D FromHeader(byte[] b)
        {
            Texture2D t = new Texture2D();
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                t.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                t.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return t;
            }
            int i = 2;
            while (i + 9 < b.Length && b[i] == 0xFF)
            {
                byte marker = b[i + 1];
                int len = (b[i + 2] << 8) | b[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    t.height = (b[i + 5] << 8) | b[i + 6];
                    t.width = (b[i + 7] << 8) | b[i + 8];
                    break;
                }
                i += 2 + len;
            }
            return t;
        }
    }

    /// <summary>An image to draw on UI: a texture and a rectangle of it.</summary>
    public partial class Sprite : Object
    {
        [SerializeField] private Rect m_Rect;

        /// <summary>The image's rectangle in pixels.</summary>
        public Rect rect
        {
            get { return m_Rect; }
        }

        /// <summary>A sprite over the whole texture.</summary>
        internal static Sprite Create(Texture2D texture)
        {
            Sprite s = new Sprite();
            s.m_Rect = new Rect(0f, 0f, texture.width, texture.height);
            return s;
        }
    }
}
