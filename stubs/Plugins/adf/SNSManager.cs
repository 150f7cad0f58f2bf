// Stand-in for the adf share service (the device's share sheet): logs the text and URL and keeps the last text.
using UnityEngine;

namespace adf
{
    public static class SNSManager
    {
        public static string lastText;

        public static void CaptureShare(string text, string url)
        {
            lastText = text;
            Debug.Log("Share: " + text + " " + url);
        }
    }
}
