// Stand-in for the adf share service (the device's share sheet): logs the text and URL and keeps the last ones.
using UnityEngine;

namespace adf
{
    public static class SNSManager
    {
        public static string lastText;
        public static string lastUrl;

        public static void CaptureShare(string text, string url)
        {
            lastText = text;
            lastUrl = url;
            Debug.Log("Share: " + text + " " + url);
        }
    }
}
