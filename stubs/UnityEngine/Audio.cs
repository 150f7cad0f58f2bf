// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip (nothing sounds; plays are recorded).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        // Every Play and PlayOneShot, as "clipname@volume".
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public float volume = 1f;

        // A clip has no length here, so it plays until Stop.
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Record(clip);
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Record(clip);
        }

        void Record(AudioClip c)
        {
            if (c != null)
            {
                played.Add(c.name + "@" + volume.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
