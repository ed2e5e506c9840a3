// Stand-in for Unity's game services (UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser): a local
// account that signs in at once; achievements and scores are logged, and the platform pages are logged
// instead of shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The device's local player; its id is "local-" and the device's stable identifier.</summary>
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id { get; private set; }
            public string userName { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                id = "local-" + SystemInfo.deviceUniqueIdentifier;
                userName = "Local Player";
                authenticated = true;
                Debug.Log("Social: signed in as " + userName + " (" + id + ")");
                callback(true);
            }
        }

        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            callback(user.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " on leaderboard " + board);
            callback(user.authenticated);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements page");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboards page");
        }
    }
}
