using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Hands the story's events on to the screen in order, one at a time, holding while paused,
    /// while it waits for the player's tap or while a kinematic plays.
    /// </summary>
    public class Queue : FictionStateObject, IRecoveryBehavior
    {
        #region Fields

        private static readonly int m_addSystemMessageHash = Animator.StringToHash("AddSystemMessage");
        private static readonly int m_addPlayerMessageHash = Animator.StringToHash("AddPlayerMessage");
        /// <summary> Another character's line, queued by the UI manager. </summary>
        private static readonly int m_addMessageHash = Animator.StringToHash("AddMessage");
        private static readonly int m_addPictureHash = Animator.StringToHash("AddPicture");
        private static readonly int m_changeBackgroundHash = Animator.StringToHash("ChangeBackground");
        private static readonly int m_afterChangeBackgroundHash = Animator.StringToHash("AfterChangeBackground");
        private static readonly int m_changeCharacterHash = Animator.StringToHash("ChangeCharacter");
        private static readonly int m_changeMusicHash = Animator.StringToHash("ChangeMusic");
        private static readonly int m_playSoundHash = Animator.StringToHash("PlaySound");
        private static readonly int m_playKinematicHash = Animator.StringToHash("PlayKinematic");
        private static readonly int m_showFeedbackHash = Animator.StringToHash("ShowFeedback");
        private static readonly int m_launchEndingHash = Animator.StringToHash("LaunchEnding");

        /// <summary> The events waiting, with their arguments. </summary>
        private readonly List<KeyValuePair<int, object[]>> m_items = new List<KeyValuePair<int, object[]>>();

        private bool m_waitForInput;
        private bool m_playing;
        private bool m_recovery;

        private IFlow m_flow;
        private IUIManager m_uiManager;
        private BackgroundItem m_background;
        private BackgroundItem m_character;
        private MusicManager m_music;
        private KinematicsLoader m_kinematics;

        #endregion

        #region Properties

        /// <summary> Raised with true when the queue waits for the player's tap, with false when it comes. </summary>
        public event Action<bool> WaitForInput;

        /// <summary> Holds the queue while set (during a background transition). </summary>
        public bool pause { get; set; }

        /// <summary>
        /// Is everything shown and nothing held ?
        /// </summary>
        public bool idle
        {
            get { return m_items.Count == 0 && !pause && !m_waitForInput && !m_playing; }
        }

        #endregion

        #region Public

        /// <summary>
        /// Add an event, with its arguments, after those waiting.
        /// </summary>
        public void Add(int eventHash, params object[] args)
        {
            // A replayed game asks for no tap.
            if (m_recovery && eventHash == m_afterChangeBackgroundHash)
            {
                return;
            }

            m_items.Add(new KeyValuePair<int, object[]>(eventHash, args));
        }

        /// <summary>
        /// The player's tap on the screen: ends the wait for input.
        /// </summary>
        public void Tap()
        {
            if (m_uiManager != null)
            {
                m_uiManager.OnTap();
            }

            if (m_waitForInput)
            {
                m_waitForInput = false;

                if (WaitForInput != null)
                {
                    WaitForInput(false);
                }
            }
        }

        public void OnStartRecovery()
        {
            m_recovery = true;
        }

        public void OnEndRecovery()
        {
            m_recovery = false;
        }

        #endregion

        #region Monobehaviours

        /// <summary>
        /// Finds the objects the events go to, as ConfigurationFactory finds them.
        /// </summary>
        private void Start()
        {
            m_flow = (IFlow)FindObjectOfType(typeof(Flow));
            m_uiManager = (IUIManager)FindObjectOfType(typeof(UIManager));
            m_music = FindObjectOfType<MusicManager>();
            m_kinematics = FindObjectOfType<KinematicsLoader>();

            GameObject background = GameObject.Find("Background");
            GameObject character = GameObject.Find("Character");

            m_background = background != null ? background.GetComponent<BackgroundItem>() : null;
            m_character = character != null ? character.GetComponent<BackgroundItem>() : null;
        }

        /// <summary>
        /// Hands the events on until one holds the queue.
        /// </summary>
        private void Update()
        {
            while (m_items.Count > 0 && !pause && !m_waitForInput && !m_playing)
            {
                KeyValuePair<int, object[]> item = m_items[0];

                m_items.RemoveAt(0);
                Handle(item.Key, item.Value);
            }
        }

        #endregion

        #region Private

        private void Handle(int hash, object[] args)
        {
            if (hash == m_addSystemMessageHash || hash == m_addPlayerMessageHash || hash == m_addMessageHash)
            {
                m_flow.AddMessage((string)args[0], (string)args[1]);
            }
            else if (hash == m_addPictureHash)
            {
                m_flow.AddPicture((string)args[0], (string)args[1]);
            }
            else if (hash == m_changeBackgroundHash)
            {
                m_background.Change((string)args[0]);
            }
            else if (hash == m_changeCharacterHash)
            {
                m_character.Change((string)args[0]);
            }
            else if (hash == m_afterChangeBackgroundHash)
            {
                m_waitForInput = true;

                if (WaitForInput != null)
                {
                    WaitForInput(true);
                }
            }
            else if (hash == m_changeMusicHash)
            {
                m_music.ChangeMusic((string)args[0], (MusicManager.Mode)args[1]);
            }
            else if (hash == m_playSoundHash)
            {
                m_music.PlaySound((string)args[0]);
            }
            else if (hash == m_playKinematicHash)
            {
                m_playing = true;
                m_kinematics.Play((string)args[0], () => m_playing = false);
            }
            else if (hash == m_showFeedbackHash)
            {
                m_uiManager.ShowFeedback((GameObject)args[0]);
            }
            else if (hash == m_launchEndingHash)
            {
                ((UnityEvent)args[0]).Invoke();
            }
        }

        #endregion
    }
}
