// Stand-in for the adf video-ad service: no video can be shown here, so it logs and reports a failed show.
using System;
using UnityEngine;

namespace adf
{
    public enum UnityAdsShowResult
    {
        Finished,
        Skipped,
        Failed,
    }

    public static class UnityAdsManager
    {
        public static void ShowVideo(Action<UnityAdsShowResult> callback)
        {
            Debug.Log("UnityAds: video (none shown)");
            if (callback != null) callback(UnityAdsShowResult.Failed);
        }
    }
}
