// Stand-in for Unity's Social, the sign-in and achievements service. Nobody signs in unless a test
// or the example's `signin` does; ReportProgress prints and records the achievement id and calls
// back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated;
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public static readonly List<string> reported = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Achievement reported: " + achievementID);
            reported.Add(achievementID);
            callback(true);
        }
    }
}
