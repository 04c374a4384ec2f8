// Stand-in for the Google Play Games plug-in (GooglePlayGames): a local player signs in and leaderboards are kept in memory; no Google service is called.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ILocalUser
    {
        public static bool DebugLogEnabled;
        // Only a test's own call sets this, to make sign-in fail.
        public static bool SignInFails;
        static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        public bool authenticated { get; private set; }

        public ILocalUser localUser => this;

        internal static void Reset()
        {
            Instance = new PlayGamesPlatform();
            SignInFails = false;
            best.Clear();
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() => Instance;

        public void Authenticate(Action<bool> callback, bool silent)
        {
            // silent is ignored here, and the callback runs before Authenticate returns; the real
            // plug-in signs in asynchronously.
            authenticated = !SignInFails;
            callback(authenticated);
        }

        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in best) Console.WriteLine("Leaderboard " + board.Key + ": best " + board.Value);
        }
    }
}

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
