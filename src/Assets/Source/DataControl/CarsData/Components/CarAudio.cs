/*
 * Groups, for a car, its audio sources and clips for engine, skid, gear shift, crash and hit
 * sounds, each source listed next to a clip, in a serializable struct.
 */
using UnityEngine;

namespace Assets.Source.DataControl.CarsData.Components
{
    [System.Serializable]
    public struct CarAudio
    {
        public AudioSource engineSource;
        public AudioClip engineSoundClip;
        public AudioSource skidSource;
        public AudioClip skidSoundClip;
        public AudioSource gearBoxSource;
        public AudioClip gearShiftSoundClip;
        public AudioSource crashSoundSource;
        public AudioClip crashSoundClip;
        public AudioSource hitSoundSource;
        public AudioClip hitSoundClip;
    }
}
