// Stand-in for Unity's particles, animation, assets, ScriptableObject and WWW (UnityEngine): data only, written from the project's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>No particles: Play and Stop only set isPlaying.</summary>
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public int PlayCount { get; private set; }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            isPlaying = true;
            PlayCount++;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (!ReferenceEquals(child, this))
                    {
                        child.isPlaying = true;
                        child.PlayCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Only this system's flag is cleared, while Unity's Stop() stops child systems too by
        /// default.
        /// </summary>
        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// withChildren is ignored and the children keep playing in this stub, unlike Unity, which
        /// stops them when it is true.
        /// </summary>
        public void Stop(bool withChildren)
        {
            isPlaying = false;
        }

        /// <summary>
        /// Does nothing, unlike Unity, which removes the system's live particles.
        /// </summary>
        public void Clear()
        {
        }
    }

    /// <summary>No animation runs: Play records the clip name; states hold time and speed.</summary>
    public sealed class Animation : Behaviour
    {
        [SerializeField]
        private AnimationClip _clip;
        [SerializeField]
        private AnimationClip[] _clips = new AnimationClip[0];
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public bool isPlaying { get; private set; }

        public string LastPlayed { get; private set; }

        public bool Play()
        {
            return Play(_clip == null ? null : _clip.name);
        }

        /// <summary>
        /// Any non-null name counts as playing and returns true, unlike Unity, which returns false
        /// for a name with no clip.
        /// </summary>
        public bool Play(string animation)
        {
            LastPlayed = animation;
            isPlaying = animation != null;
            if (animation != null)
            {
                this[animation].time = 0f;
            }
            return isPlaying;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && LastPlayed == name;
        }

        /// <summary>
        /// An unknown name makes and adds a new clip here, unlike Unity, which returns null.
        /// </summary>
        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in _clips)
            {
                if (c != null && c.name == name)
                {
                    return c;
                }
            }
            if (_clip != null && _clip.name == name)
            {
                return _clip;
            }
            AnimationClip made = new AnimationClip();
            made.name = name;
            List<AnimationClip> list = new List<AnimationClip>(_clips);
            list.Add(made);
            _clips = list.ToArray();
            return made;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            List<AnimationClip> list = new List<AnimationClip>(_clips);
            list.Add(clip);
            _clips = list.ToArray();
        }

        /// <summary>
        /// Any name gets a new state here, unlike Unity, which gives null for a name it has no
        /// state for.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!_states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    state.name = name;
                    _states[name] = state;
                }
                return state;
            }
        }
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float normalizedTime { get; set; }
        public float weight { get; set; }
        public bool enabled { get; set; }
        public float length { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField]
        private float _length;

        public float length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// Does nothing, unlike Unity, which poses the object at that time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    public class TextAsset : Object
    {
        [SerializeField]
        private string _text;

        public TextAsset()
            : this(string.Empty)
        {
        }

        public TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(_text ?? string.Empty); }
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Wake(so);
            return so;
        }

        internal static void Wake(ScriptableObject so)
        {
            foreach (string message in new[] { "Awake", "OnEnable" })
            {
                System.Reflection.MethodInfo m = EngineMessages.Find(so.GetType(), message);
                if (m != null)
                {
                    EngineMessages.Invoke(m, so, null);
                }
            }
        }
    }

    public sealed class WWW : IDisposable
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s);
        }

        public void Dispose()
        {
        }
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
