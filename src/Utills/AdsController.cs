using GoogleMobileAds.Api;

namespace Utills
{
    /// <summary>
    /// Keeps one interstitial ad loaded, so the death screen can show it at once. A new one is
    /// loaded as soon as the shown one is closed.
    /// </summary>
    public static class AdsController
    {
        public static InterstitialAd Interstitial;

        public static bool IsInterstitialLoaded
        {
            get { return Interstitial.IsLoaded(); }
        }

        static AdsController()
        {
            LoadInterstitial();
        }

        private static void LoadInterstitial()
        {
            Interstitial = new InterstitialAd("<INTERSTITIAL_AD_UNIT_ID>");
            Interstitial.OnAdClosed += (sender, args) => LoadInterstitial();
            Interstitial.LoadAd(new AdRequest());
        }
    }
}
