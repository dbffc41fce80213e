// Stand-in for the Unity Ads plug-in (AdManager's videos): nothing is shown; it prints the video it
// would show and reports Finished, unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What a shown video reports; only tests change it.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: video " + (placementId ?? "default") + " " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
