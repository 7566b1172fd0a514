// Stand-in for Unity's audio classes (UnityEngine): data only, no sound, written from the project's callers.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField]
        private float _length;

        /// <summary>
        /// This property has a setter here; Unity's AudioClip.length is read-only and comes from
        /// the loaded audio data.
        /// </summary>
        public float length
        {
            get { return _length; }
            set { _length = value; }
        }
    }

    /// <summary>Keeps what is played as data: clip, volume, loop, isPlaying and the last one-shot.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private float _volume = 1f;
        [SerializeField]
        private bool _loop;
        [SerializeField]
        private AudioClip _clip;
        [SerializeField]
        private bool _playOnAwake = true;
        [SerializeField]
        private float _pitch = 1f;
        [SerializeField]
        private bool _mute;

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public bool playOnAwake
        {
            get { return _playOnAwake; }
            set { _playOnAwake = value; }
        }

        public float pitch
        {
            get { return _pitch; }
            set { _pitch = value; }
        }

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        public bool isPlaying { get; private set; }

        /// <summary>The clip of the last PlayOneShot (for checks).</summary>
        public AudioClip LastOneShot { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop or Pause; in Unity it also turns false when a
        /// non-looping clip reaches its end.
        /// </summary>
        public void Play()
        {
            isPlaying = _clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            LastOneShot = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            LastOneShot = clip;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float _volume = 1f;

        public static float volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public static bool pause { get; set; }
    }
}
