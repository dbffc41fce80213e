// Stand-in for the admob plug-in (AdmobUnity's banner and interstitial): nothing is shown; it
// prints what it would show.
using System;

namespace admob
{
    public class AdSize
    {
        public static AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_LEFT = 1;
    }

    public class Admob
    {
        static Admob instance = new Admob();

        public static Admob Instance() => instance;

        public void initAdmob(string bannerId, string interstitialId) { }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => Console.WriteLine("ad: banner " + instanceName + " shown");

        public void removeBanner(string instanceName) => Console.WriteLine("ad: banner " + instanceName + " removed");

        public void loadInterstitial() { }

        public void showInterstitial() => Console.WriteLine("ad: interstitial shown");

        public void loadRewardedVideo(string rewardedId) { }
    }
}
