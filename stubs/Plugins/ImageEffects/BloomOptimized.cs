// Stand-in for the standard-assets image effect BloomOptimized: an image effect, so values only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour
    {
        public float intensity = 0.75f;
        public float blurSize = 1f;
    }
}
