// Stand-in for the Play Games plug-in (GooglePlayGames): a local player signs in at once; scores
// and achievements are recorded and printed instead of being sent to the service.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in succeeds at once and calls back true in this stub. The plug-in signs in
                // through Google Play services, where it can wait or fail.
                authenticated = true;
                callback(true);
            }
        }

        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled { get; set; }
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        public ILocalUser localUser { get; } = new LocalPlayer();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Console.WriteLine("Play Games score " + score + " to " + board);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Console.WriteLine("Play Games achievement " + achievementID + " at " + progress);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Play Games achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value)));
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Play Games leaderboard: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }
    }
}
