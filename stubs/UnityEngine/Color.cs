// Stand-in for the Unity engine (UnityEngine): Color and Random.
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public static class Random
    {
        // Fixed seed: runs are repeatable.
        static readonly System.Random rng = new System.Random(0);

        // max is exclusive.
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
