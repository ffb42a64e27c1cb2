/*
 * When this object is destroyed, sets the flag that shows the death GUI. If ads are active and an
 * interstitial is loaded, it shows the ad on a Config.ChanceToAd percent roll. Random.Range(1,
 * 101) yields 1 to 100, so a chance of 30 passes on 30 of 100 values.
 */
using Utills;
using UnityEngine;

namespace Players
{
    public class OnDestroyShowAdsAndGUI : MonoBehaviour
    {
        private void OnDestroy()
        {
            Config.ShowDeadGUI = true;
            if (Config.IsAdsActive() && AdsController.IsInterstitialLoaded)
            {
                int rand = Random.Range(1, 101);
                if (rand <= Config.ChanceToAd) 
                {
                    AdsController.Interstitial.Show();
                }
            }
        }
    }
}
