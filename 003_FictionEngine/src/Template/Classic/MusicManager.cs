using FictionEngine.Adjustable;
using Helper.Animation;
using System.Collections;
using UnityEngine;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Plays the music, cross-fading between two channels, and the sounds beside it.
    /// </summary>
    public class MusicManager : MonoBehaviour, IAdjustableObject
    {
        /// <summary> How a music plays. </summary>
        public enum Mode { Loop }

        #region Fields

        /// <summary> The two music channels. </summary>
        private AudioSource[] m_sources;
        /// <summary> The volume fade of each channel: Play fades it out, Rewind fades it in. </summary>
        private VolumeFade[] m_fades;
        /// <summary> The channel that plays the current music. </summary>
        private int m_current;
        /// <summary> The source of the sounds. </summary>
        private AudioSource m_sound;

        #endregion

        #region Monobehaviours

        /// <summary>
        /// Creates the two music channels and the sound source.
        /// </summary>
        private void Awake()
        {
            m_sources = new AudioSource[2];
            m_fades = new VolumeFade[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject channel = new GameObject("Music " + i);
                channel.transform.SetParent(transform);
                m_sources[i] = channel.AddComponent<AudioSource>();
                m_fades[i] = channel.AddComponent<VolumeFade>();
            }
            m_sound = gameObject.AddComponent<AudioSource>();
        }

        #endregion

        #region Public

        /// <summary>
        /// Sets the cross-fade duration from the MusicManagerData.
        /// </summary>
        public void Initialize(AdjustableObjectData data)
        {
            Hashtable tween = new Hashtable();
            tween.Add("Duration", ((MusicManagerData)data).crossFadeDuration);
            m_fades[0].Initialize(tween);
            m_fades[1].Initialize(tween);
        }

        /// <summary>
        /// Cross-fades from the playing music to the one at the path, played as the mode says.
        /// </summary>
        public void ChangeMusic(string path, Mode mode)
        {
            AudioClip clip = Resources.Load<AudioClip>(path);
            AudioSource playing = m_sources[m_current];

            // The playing channel fades out and stops once silent.
            m_fades[m_current].Play(playing.Stop);

            // The other channel fades in from where its last fade left it (silent after a fade out).
            m_current = 1 - m_current;
            AudioSource next = m_sources[m_current];
            next.clip = clip;
            next.loop = mode == Mode.Loop;
            next.Play();
            m_fades[m_current].Rewind();
        }

        /// <summary>
        /// Plays the sound at the path once, beside the music.
        /// </summary>
        public void PlaySound(string path)
        {
            m_sound.clip = Resources.Load<AudioClip>(path);
            m_sound.loop = false;
            m_sound.Play();
        }

        #endregion
    }
}
