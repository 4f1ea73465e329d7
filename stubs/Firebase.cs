// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): an event is printed, not sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
