// Stand-in for the ad services: Unity Ads (UnityEngine.Advertisements) and the game's Google ad
// component. No ad network is reached: a shown video counts as watched to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Unity ad shown: " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

public class GoogleAds : UnityEngine.MonoBehaviour
{
    public void showAds()
    {
        System.Console.WriteLine("Google ad shown");
    }
}
