// Stand-in for Google Play Games (GooglePlayGames), not the service: sign-in answers as
// SignIn.Succeeds says, and leaderboards keep the best score per board in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public ILocalUser localUser { get; } = new LocalUser();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(localUser.authenticated);
        }

        public void ShowLeaderboardUI(string board) => Debug.Log("leaderboard " + board + ": " + best.GetValueOrDefault(board));

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback) => callback(authenticated = SignIn.Succeeds);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // The stand-in's setting: whether sign-in succeeds.
    public static class SignIn
    {
        public static bool Succeeds = true;
    }
}
