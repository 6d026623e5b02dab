using UnityEngine.SocialPlatforms;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Helper {
    namespace Social {

        /// <summary>
        /// Manage social features
        /// </summary>
        public abstract class Social : MonoBehaviour {

            /// <summary>
            /// Achievement class
            /// </summary>
            [Serializable]
            public class Achievement {

                public Achievement() {

                    name = string.Empty;
                    // Maps a platform name to the achievement id used on that platform.
                    ids = new Dictionary<string, string>();
                }

                /// <summary>
                /// The achievement name
                /// </summary>
                public string name { get; set; }

                /// <summary>
                /// The achievement id
                /// </summary>
                public Dictionary<string, string> ids { get; set; }
            }

            /// <summary>
            /// Local achievements
            /// </summary>
            private Dictionary<string, string> m_localAchievements;

            /// <summary>
            /// Game achievements
            /// </summary>
            private IAchievement[] m_achievements;

            /// <summary>
            /// Platform name
            /// </summary>
            private string m_platform;

            /// <summary>
            /// Access to the achievements
            /// </summary>
            protected IAchievement[] achievements {

                get { return m_achievements; }
            }

            /// <summary>
            /// Called once
            /// </summary>
            protected virtual void Awake() {

                // Kept across scene loads so one instance holds the achievement list for the whole
                // session.
                DontDestroyOnLoad(gameObject);

                // The name of the concrete subclass is the platform key looked up in each
                // achievement's id table.
                m_platform = GetType().Name;

                var data = Resources.Load<TextAsset>("Data/achievements");
                Serialization.ObjectsContainer container;
                // The resource must exist and hold a container of Achievement objects, otherwise
                // loading fails.
                Utilities.DataManager.LoadBinaryData(data.bytes, out container);

                m_localAchievements = new Dictionary<string, string>();

                foreach (object obj in container.values) {

                    var achievement = (Achievement)obj;

                    // Every achievement must have an id for this platform and unique names, or Add
                    // and the lookup throw.
                    m_localAchievements.Add(achievement.name, achievement.ids[m_platform]);
                }
            }

            /// <summary>
            /// Authenticate user
            /// </summary>
            public void Authenticate() {

                Authenticate(null);
            }
            /// <summary>
            /// Authenticate user
            /// </summary>
            /// <param name="callback">Authentication callback</param>
            public virtual void Authenticate(Action<bool> callback) {

                // When already signed in nothing is called, so the callback does not run in that
                // case.
                if (!UnityEngine.Social.localUser.authenticated) {

                    // The internal handler is added after the caller's callback, so achievements
                    // load after the caller has been told.
                    callback += AuthenticateCallback;

                    UnityEngine.Social.localUser.Authenticate((bool response) => {
                    
                        if (callback != null)
                            
                            callback(response);
                    });
                }
            }

            /// <summary>
            /// Called after authentication
            /// </summary>
            /// <param name="response">Did it work</param>
            protected virtual void AuthenticateCallback(bool response) {

                if (response) {

                    // Achievements are only fetched after a successful sign-in; until then the
                    // list stays null.
                    UnityEngine.Social.LoadAchievements(OnAchievementsLoaded);
                }
            }

            /// <summary>
            /// Called when the achievements are loaded
            /// </summary>
            /// <param name="achievements">Loaded achievements</param>
            protected virtual void OnAchievementsLoaded(IAchievement[] achievements) {

                m_achievements = achievements;
            }

            /// <summary>
            /// Show achievements from the native UI
            /// </summary>
            public virtual void ShowAchievements() {

                if (UnityEngine.Social.localUser.authenticated) {

                    UnityEngine.Social.ShowAchievementsUI();

                } else {

                    // Signs in first and opens the native screen only if sign-in succeeds.
                    Authenticate((bool response) => { if (response) UnityEngine.Social.ShowAchievementsUI(); });
                }
            }     

            /// <summary>
            /// Report progress on given achievement
            /// </summary>
            /// <param name="achievement">Achievement</param>
            /// <param name="progress">Progress</param>
            public virtual void CompleteAchievement(string achievement, double progress) {

                // Nothing is reported before sign-in, before the achievements are loaded, or for
                // names without a local id.
                if (!UnityEngine.Social.localUser.authenticated || m_achievements == null || !m_localAchievements.ContainsKey(achievement)) return;

                bool status = true;

                for (int k = 0; k < m_achievements.Length; k++) {

                    // An achievement already at 100 percent on the service is not reported again.
                    if (m_achievements[k].id == m_localAchievements[achievement] && m_achievements[k].percentCompleted == 100) {

                        status = false;
                        
                        break;
                    }
                }

                if(status) {

                    // A successful complete report removes the name locally, so later calls for it
                    // return early; a partial report keeps it for the completion.
                    ReportProgress(achievement, progress, (bool response) => { if (response && progress >= 100) m_localAchievements.Remove(achievement); });
                }
            }

            /// <summary>
            /// Report progress on given achievement
            /// </summary>
            /// <param name="achievement">Achievement name</param>
            /// <param name="progress">Progress</param>
            /// <param name="callback">Callback function</param>
            protected virtual void ReportProgress(string achievement, double progress, System.Action<bool> callback) {

                // The value is sent as given, so callers pass a percentage on the scale the
                // service uses.
                UnityEngine.Social.ReportProgress(m_localAchievements[achievement], progress, callback);
            }
        }

    }

}
