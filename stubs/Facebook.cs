// Stand-in for the Facebook SDK log-in the game's FacebookController calls (Facebook.Unity.FB): log-in
// succeeds for the local user (UnityEngine.SocialPlatforms.LocalAccount) with a blank placeholder picture;
// log-out forgets them.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Facebook.Unity
{
    public static class FB
    {
        private static bool _loggedIn;

        static FB()
        {
            Engine.Resetting += Forget;
        }

        public static string UserName { get; private set; } = "";
        public static Texture2D Picture { get; private set; }

        public static void LogIn(Action<bool> onResult)
        {
            if (!_loggedIn)
            {
                _loggedIn = true;
                UserName = LocalAccount.UserName;
                Picture = LocalAccount.NewPicture();
            }
            Debug.Log("[facebook] logged in as " + UserName);
            onResult(true);
        }

        public static void LogOut()
        {
            Debug.Log("[facebook] " + (_loggedIn ? UserName + " logged out" : "log-out: nobody logged in"));
            Forget();
        }

        private static void Forget()
        {
            _loggedIn = false;
            UserName = "";
            Picture = null;
        }
    }
}
