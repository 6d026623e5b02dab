// A stand-in for the Unity engine (not the engine itself): sounds are timed but never heard.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>A sound: only its length is known.</summary>
    public partial class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        /// <summary>The length in seconds.</summary>
        public float length
        {
            get { return m_Length; }
        }

        /// <summary>Reads the length from a WAV (fmt and data chunks) or Ogg Vorbis header; other formats give 0.</summary>
        internal static AudioClip FromFile(byte[] b, string ext)
        {
            AudioClip clip = new AudioClip();
            if (ext == ".wav")
            {
                int byteRate = 0;
                for (int i = 12; i + 8 <= b.Length;)
                {
                    string id = Encoding.ASCII.GetString(b, i, 4);
                    int size = BitConverter.ToInt32(b, i + 4);
                    if (id == "fmt " && i + 20 <= b.Length)
                        byteRate = BitConverter.ToInt32(b, i + 16);
                    else if (id == "data" && byteRate > 0)
                        clip.m_Length = Math.Min(size, b.Length - i - 8) / (float)byteRate;
                    i += 8 + size + (size & 1);
                }
            }
            else if (ext == ".ogg")
            {
                int rate = 0;
                long granule = 0;
                for (int i = 0; i + 27 <= b.Length; i++)
                {
                    if (rate == 0 && b[i] == 1 && Encoding.ASCII.GetString(b, i + 1, 6) == "vorbis")
                        rate = BitConverter.ToInt32(b, i + 12);
                    else if (Encoding.ASCII.GetString(b, i, 4) == "OggS")
                        granule = Math.Max(granule, BitConverter.ToInt64(b, i + 6));
                }
                if (rate > 0)
                    clip.m_Length = granule / (float)rate;
            }
            return clip;
        }
    }

    /// <summary>Plays clips silently: its time runs with the frames and it stops at the clip's end unless it loops.</summary>
    public partial class AudioSource : Behaviour
    {
        #region Fields
        public AudioClip clip;
        public bool loop;
        [SerializeField] private float m_Volume = 1f;
        [NonSerialized] private bool m_playing;
        [NonSerialized] private float m_time;
        #endregion

        #region Properties
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        /// <summary>Whether the clip is playing.</summary>
        public bool isPlaying
        {
            get { return m_playing; }
        }

        /// <summary>The play position in seconds.</summary>
        public float time
        {
            get { return m_time; }
            set { m_time = value; }
        }
        #endregion

        #region Methods
        public void Play()
        {
            m_playing = clip != null;
            m_time = 0f;
        }

        public void Stop()
        {
            m_playing = false;
            m_time = 0f;
        }

        /// <summary>Moves the play position by one frame.</summary>
        internal void Advance(float dt)
        {
            if (!m_playing)
                return;
            m_time += dt;
            float length = clip == null ? 0f : clip.length;
            if (m_time < length)
                return;
            if (loop && length > 0f)
            {
                m_time %= length;
            }
            else
            {
                m_playing = false;
                m_time = 0f;
            }
        }
        #endregion
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer: keeps the exposed parameters it is given.</summary>
    public partial class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_values.TryGetValue(name, out value);
        }
    }

    public partial class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
