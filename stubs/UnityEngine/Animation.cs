// Stand-in for the Unity engine (UnityEngine): Animation, AnimationClip and AnimationCurve.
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

    public class AnimationCurve
    {
        // No keys are ever given here: the curve is linear, t itself in 0..1.
        public float Evaluate(float time)
        {
            return Mathf.Clamp01(time);
        }
    }
}
