// Stand-in for Unity's Social API: each call goes to the active platform; until one is activated, a local one where no player is signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active = new Local();

        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        // no service to sign in with: the player stays signed out and nothing is reported
        class Local : ISocialPlatform, ILocalUser
        {
            public bool authenticated => false;
            public ILocalUser localUser => this;
            /// <summary>
            /// This stub always fails, whereas Unity's local platform signs the local user in and
            /// reports true.
            /// </summary>
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ShowLeaderboardUI() { }
        }
    }
}
