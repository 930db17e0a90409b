// Stand-in for the Google Play Games plug-in: signs a local player in and keeps what is reported, printing each change while DebugLogEnabled.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        public Dictionary<string, double> achievements = new Dictionary<string, double>();
        public Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        /// <summary>
        /// Signs in at once and always reports success, whereas the real plug-in signs in
        /// asynchronously and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Log("signed in");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            achievements.TryGetValue(achievementID, out double done);
            ReportProgress(achievementID, done + steps, callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!achievements.TryGetValue(achievementID, out double old) || old != progress) Log("achievement " + achievementID + ": " + progress);
            achievements[achievementID] = progress;
            callback(true);
        }

        // a leaderboard keeps the player's best
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.TryGetValue(board, out long best);
            scores[board] = Math.Max(best, score);
            Log("score " + board + ": " + score);
            callback(true);
        }

        /// <summary>
        /// Prints the kept progress instead of opening the plug-in's achievements screen.
        /// </summary>
        public void ShowAchievementsUI() => Console.WriteLine("[Achievements] " + string.Join(", ", achievements));

        public void ShowLeaderboardUI() => Console.WriteLine("[Leaderboards] " + string.Join(", ", scores));

        static void Log(string message)
        {
            if (DebugLogEnabled) Console.WriteLine("[Play Games] " + message);
        }
    }
}
