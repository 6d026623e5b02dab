// A stand-in for the Unity engine (not the engine itself): a sign-in service stand-in whose outcome the host sets (Host.socialSignIn).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>The social platform: sign-in succeeds when Host.socialSignIn is true; achievements progress is kept in memory.</summary>
    public static partial class Social
    {
        internal static LocalUser s_user = new LocalUser();
        internal static readonly Dictionary<string, double> s_progress = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return s_user; }
        }

        /// <summary>Gives the achievements reported so far (none when not signed in).</summary>
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>();
            if (s_user.authenticated)
            {
                foreach (KeyValuePair<string, double> p in s_progress)
                    list.Add(new Achievement { id = p.Key, percentCompleted = p.Value });
            }
            callback(list.ToArray());
        }

        /// <summary>Counts the call in Host.achievementsShown.</summary>
        public static void ShowAchievementsUI()
        {
            Host.achievementsShown++;
        }

        /// <summary>Keeps the highest progress of an achievement; fails when not signed in.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = s_user.authenticated;
            if (ok)
            {
                double old;
                s_progress[achievementID] = s_progress.TryGetValue(achievementID, out old) ? Math.Max(old, progress) : progress;
            }
            if (callback != null)
                callback(ok);
        }

        internal partial class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = Host.socialSignIn;
                if (callback != null)
                    callback(authenticated);
            }
        }

        internal partial class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}
