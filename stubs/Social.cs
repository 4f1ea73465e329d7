// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and Google Play Games
// (GooglePlayGames.PlayGamesPlatform): sign-in succeeds for the local user (LocalAccount) with a blank
// placeholder picture; reported scores are kept, the best per leaderboard, and shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    /// <summary>
    /// The account every sign-in here is for: named by the GAME_USER_NAME setting, else the machine's user
    /// name; its picture is a blank placeholder.
    /// </summary>
    public static class LocalAccount
    {
        public static string UserName
        {
            get
            {
                var name = Environment.GetEnvironmentVariable("GAME_USER_NAME");
                return string.IsNullOrEmpty(name) ? Environment.UserName : name;
            }
        }

        public static Texture2D NewPicture()
        {
            return new Texture2D(128, 128);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        static Social()
        {
            Engine.Resetting += () => _active = null;
        }

        public static ISocialPlatform Active
        {
            // Starts null and goes back to null on every engine reset, so localUser, ReportScore
            // and ShowLeaderboardUI throw NullReferenceException until a platform such as
            // PlayGamesPlatform.Activate sets it; Unity instead supplies a default platform.
            get { return _active; }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace GooglePlayGames
{
    using UnityEngine;

    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;
        private readonly PlayGamesLocalUser _user = new PlayGamesLocalUser();
        private readonly Dictionary<string, long> _best = new Dictionary<string, long>();

        static PlayGamesPlatform()
        {
            Engine.Resetting += () => { _instance = null; DebugLogEnabled = false; };
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Debug.Log("[play games] activated as the social platform");
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return _user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_user.authenticated)
            {
                Debug.Log("[play games] score " + score + " for " + board + " refused: not signed in");
                callback(false);
                return;
            }
            long best;
            if (!_best.TryGetValue(board, out best) || score > best) _best[board] = score;
            Debug.Log("[play games] score " + score + " reported for " + board + " (best " + _best[board] + ")");
            callback(true);
        }

        /// <summary>
        /// Only logs each board's best reported score, with boards in ordinal name order, or "no
        /// scores"; the Play Games call opens the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log("[leaderboard] " + (_best.Count == 0
                ? "no scores"
                : string.Join(", ", _best.OrderBy(s => s.Key, StringComparer.Ordinal).Select(s => s.Key + ": " + s.Value))));
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            Debug.Log("[leaderboard] " + board + ": " + (_best.TryGetValue(board, out best) ? best.ToString() : "no score"));
        }

        public void SignOut()
        {
            _user.SignOut();
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get; private set; } = "";
        public Texture2D image { get; private set; }

        /// <summary>
        /// Always succeeds and calls back true, signing in LocalAccount on the first call only; the
        /// real sign-in can fail and call back false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated)
            {
                authenticated = true;
                userName = LocalAccount.UserName;
                image = LocalAccount.NewPicture();
            }
            Debug.Log("[play games] signed in as " + userName);
            callback(true);
        }

        internal void SignOut()
        {
            Debug.Log("[play games] " + (authenticated ? userName + " signed out" : "sign-out: nobody signed in"));
            authenticated = false;
            userName = "";
            image = null;
        }
    }
}
