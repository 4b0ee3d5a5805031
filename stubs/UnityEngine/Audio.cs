// Stand-in for the engine's audio: playing a clip writes one line "[sound] <clip> <volume>" to the
// output in place of the sound device.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        private float _volume = 1f;

        public float volume
        {
            get { return _volume; }
            set { _volume = Math.Clamp(value, 0f, 1f); }
        }

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            // This writes one line; pitch and loop are only stored, whereas Unity plays at that
            // pitch and repeats looping clips.
            sound(clip, volume);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            sound(clip, volume * volumeScale);
        }

        static void sound(AudioClip clip, float volume)
        {
            if (clip != null)
            {
                Console.Out.WriteLine("[sound] " + clip.name + " " + volume.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }
    }
}
