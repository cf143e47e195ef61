// Stand-in for the Unity Ads service (UnityEngine.Advertisements): ready once initialised, shows
// nothing and logs each ad. A test may set the outcome a video reports.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>What a shown video reports to its callback; tests may change it.</summary>
        public static ShowResult outcome = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static bool IsReady(string placementId) => initialized;
        public static void Show() => Debug.Log("Unity ad shown");
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity ad shown: " + placementId);
            options.resultCallback?.Invoke(outcome);
        }

        internal static void Reset()
        {
            initialized = false;
            outcome = ShowResult.Finished;
        }
    }
}
