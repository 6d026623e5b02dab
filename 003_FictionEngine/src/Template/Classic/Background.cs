/*
 * Drives the main background's empty state. When the background changes outside the first load or
 * a no-transition change, it pauses the shared Queue, hides the character while remembering its
 * path, runs the optional fade and fires hideEvent with false. The base transition then calls
 * OnSwitch, which shows the localized name panel and rewinds the fade, and OnComplete, which
 * unpauses the Queue. The next WaitForInput(false) from the Queue ends the empty state by
 * restoring the character, hiding the name and firing hideEvent with true.
 */
using UnityEngine;
using System.Collections;
using FictionEngine.Adjustable;
using System.Xml;
using System.Collections.Generic;
using Helper.Animation;
using Helper.Utilities;
using System;

namespace FictionEngine.Template.Classic
{
    // Specific BackgroundItem for the main background
    // Give the ability to play the background name in empty state
    // Fade in and out the background grah in empty state

    public class Background : BackgroundItem
    {

        #region Variables

        // The BackgroundItem that handle the character if present
        public BackgroundItem character;

        // The fade AnimationBase
        public Helper.Animation.AnimationBase fade;

        /// <summary>
        /// Raised with false when the empty state begins and with true when the player's input ends
        /// it.
        /// </summary>
        public OnOffEvent hideEvent;

        private Queue m_queue;
        private GameObject m_nameObj;
        private BackgroundName m_name;
        /// <summary>
        /// Path the character showed before the change; Hide clears the character's own record, so
        /// this copy is what brings it back.
        /// </summary>
        private string m_copy;
        private bool m_useFade;
        /// <summary>
        /// Maps each background key to its name in the current language; stays null when
        /// Data/Backgrounds is missing, and OnSwitch then shows an empty name.
        /// </summary>
        private Dictionary<string, string> m_names;

        #endregion

        // Sets references
        protected override void Awake()
        {

            base.Awake();
            TextAsset txt = Resources.Load<TextAsset>("Data/Backgrounds");
            if (txt != null)
            {
                m_names = new Dictionary<string, string>();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(txt.text);
                XmlNode node = doc.SelectSingleNode("/Container/content");
                foreach (XmlNode n in node)
                {
                    // The position is Language.instance.index + 1 because XPath positions start at
                    // 1, so language index 0 reads the first values/string. Dictionary.Add throws
                    // if two entries share a key.
                    m_names.Add(n["key"].InnerText, n.SelectSingleNode("values/string[" + (Language.instance.index + 1) + "]").InnerText);
                }
            }

        }

        // Initialize datas
        protected virtual void Start()
        {

            // OnChange, OnComplete and OnInput use this Queue without checking for null, unlike
            // OnDisable.
            m_queue = GameObject.FindObjectOfType<Queue>();

        }

        // Destroy events (automatically called)
        protected void OnDisable()
        {

            if (m_queue != null)
            {

                // Drops the input handler so a disabled background does not react to a pending
                // input.
                m_queue.WaitForInput -= OnInput;

            }

        }

        // Initialize datas from the engine
        public override void Initialize(AdjustableObjectData data)
        {

            base.Initialize(data);

            BackgroundData background;

            try
            {

                background = (BackgroundData)data;

            }
            catch (System.InvalidCastException e)
            {

                Debug.LogError(e.Message);
                // A wrong data type logs and stops after the base setup, leaving the name panel
                // and the fade unset.
                return;

            }

            GameObject nameObj = Resources.Load(background.nameObj) as GameObject;
            if (nameObj != null)
            {

                m_nameObj = Instantiate(nameObj);
                RectTransform nameObjTransform = m_nameObj.GetComponent<RectTransform>();
                nameObjTransform.SetParent(rectTransform.parent);
                nameObjTransform.anchoredPosition3D = Vector3.zero;
                nameObjTransform.localScale = Vector3.one;
                // The name panel is stretched to the size of the background's parent and kept
                // hidden until the first OnSwitch.
                nameObjTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, ((RectTransform)rectTransform.parent).rect.width);
                nameObjTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ((RectTransform)rectTransform.parent).rect.height);
                m_name = nameObjTransform.GetComponentInChildren<BackgroundName>();
                m_nameObj.SetActive(false);
            }

            Hashtable tween = new Hashtable();
            tween.Add("Duration", background.fadeDuration);
            tween.Add("Curve", background.fadeCurve.curve);
            fade.Initialize(tween);
            fade.gameObject.SetActive(false);
            // A zero fade duration turns the fade off: it is then never activated, played or
            // rewound.
            m_useFade = background.fadeDuration != 0;

        }

        // Call to to inform that a disabling is over (Like a scene loading)
        public override void OnEndRecovery()
        {

            // Set before the base call so the pending change, if any, takes the no-transition path
            // and skips the empty state in OnChange.
            noTransition = true;
            base.OnEndRecovery();

        }

        // Called at the changing of the background
        protected override void OnChange(UnityEngine.Object obj)
        {

            // The first skin set by Initialize and any no-transition change skip the empty state.
            if (!initialize && !noTransition)
            {

                m_queue.pause = true;
                // Read before Hide, which empties character.last.
                m_copy = character.last;
                character.Hide();
                if (m_useFade)
                {

                    fade.gameObject.SetActive(true);
                    fade.Play();

                }
                hideEvent.Execute(false);
                // The handler stays subscribed until an input with false arrives, so the character
                // is restored only once per change.
                m_queue.WaitForInput += OnInput;

            }

            // Runs after the setup above, since it starts the transition whose OnSwitch and
            // OnComplete callbacks rely on that state.
            base.OnChange(obj);

        }

        // Called at the switching of the background
        protected override void OnSwitch()
        {

            base.OnSwitch();
            if (m_nameObj != null)
            {

                m_nameObj.SetActive(true);
                if (m_name != null)
                {
                    // A key missing from the table also shows an empty name, which BackgroundName
                    // collapses or sets to emptyWidth.
                    m_name.Set(m_names != null && m_names.ContainsKey(currentName) ? m_names[currentName] : string.Empty);
                }

            }
            if (m_useFade)
            {

                fade.Rewind();

            }

            GC.Collect();

        }

        // Called when the transition is complete
        protected override void OnComplete()
        {

            base.OnComplete();
            // Releases the pause taken in OnChange; the character stays hidden until the input
            // arrives.
            m_queue.pause = false;

        }



        // Called when the player trigger the input (if waiting for it)
        protected virtual void OnInput(bool value)
        {

            if (!value)
            {

                if (m_nameObj != null)
                {

                    m_nameObj.SetActive(false);

                }
                // Works because Hide emptied character.last, so Change does not skip this path as
                // unchanged.
                character.Change(m_copy);
                hideEvent.Execute(true);
                if (m_useFade)
                {

                    fade.gameObject.SetActive(false);

                }
                m_queue.WaitForInput -= OnInput;

            }

        }

    }

}
