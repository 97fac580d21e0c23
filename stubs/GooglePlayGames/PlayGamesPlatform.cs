// Stand-in for Google Play Games (GooglePlayGames): sign-in, leaderboard and achievements. Not the
// plugin: sign-in, silent or not, signs in a local player; the best score per leaderboard and the
// unlocked achievements are kept in memory, and the UIs print what is kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }
        public string userName { get { return authenticated ? Environment.UserName : ""; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform
    {
        internal readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        internal readonly HashSet<string> achievements = new HashSet<string>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; internal set; } = new PlayGamesPlatform();
        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            user.Authenticate(callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!scores.TryGetValue(board, out long best) || score > best))
                scores[board] = score;
            callback(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && progress >= 100.0)
                achievements.Add(achievementID);
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            scores.TryGetValue(leaderboardId, out long best);
            Debug.Log("Leaderboard " + leaderboardId + ": " + user.userName + " " + best);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements unlocked: " + string.Join(", ", achievements));
        }
    }
}

// The game imports these two namespaces and uses nothing from them; each holds one empty marker so
// the imports compile.
namespace GooglePlayGames.BasicApi
{
    internal static class Imported
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    internal static class Imported
    {
    }
}
