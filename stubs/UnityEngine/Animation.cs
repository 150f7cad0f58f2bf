// Stand-in for the Unity engine (UnityEngine): Animation, AnimationClip, AnimationCurve and Keyframe.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    // Nothing is animated; the clip only plays for its length of scaled time.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float startTime;
        bool started;

        public bool isPlaying
        {
            get { return started && clip != null && Time.time - startTime < clip.length; }
        }

        public bool Play()
        {
            startTime = Time.time;
            started = true;
            return clip != null;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        // Linear between keys; with no keys t itself in 0..1.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return Mathf.Clamp01(time);
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
