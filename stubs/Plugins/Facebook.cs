// Stand-in for the Facebook SDK (what Fbcontrol calls): the player is not logged in until LogIn,
// which succeeds; LogOut ends it; a share is logged.
using System;
using UnityEngine;

namespace Facebook
{
    public static class FB
    {
        public static bool IsLoggedIn;

        public static void LogIn(Action<bool> onResult)
        {
            IsLoggedIn = true;
            Debug.Log("[Facebook] logged in");
            onResult(true);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            Debug.Log("[Facebook] logged out");
        }

        public static void Share() => Debug.Log("[Facebook] shared");
    }
}
