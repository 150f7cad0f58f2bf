// Stand-in for the adf AdMob ad service: no ad can be shown here, so it logs (and closes at once).
using System;
using UnityEngine;

namespace adf
{
    public static class AdMobManager
    {
        public static void ShowBanner(string id)
        {
            Debug.Log("AdMob: banner " + id);
        }

        public static void ShowInterstitial(string id, Action onClosed)
        {
            Debug.Log("AdMob: interstitial " + id + " (none shown)");
            if (onClosed != null) onClosed();
        }
    }
}
