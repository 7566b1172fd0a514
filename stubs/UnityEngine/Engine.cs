// Stand-in for the Unity player loop (UnityEngine): the host and the tests drive frames, scenes, resources and input through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// What Unity's player does around the game code: a fixed-step frame loop, the scene and
    /// resource registries, the persistent data folder, the random seed and the input state.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        private static readonly List<Exception> LoggedExceptions = new List<Exception>();
        private static string _persistentDataPath;

        /// <summary>Raised once a frame after Update and the coroutines, with the frame's delta time.</summary>
        public static event Action<float> Ticked;

        /// <summary>Raised by Reset before the objects are destroyed.</summary>
        public static event Action Resetting;

        /// <summary>True while Frame() runs.</summary>
        public static bool InFrame { get; private set; }

        /// <summary>When true, an exception thrown by a message method or a coroutine is rethrown
        /// instead of only being logged (Unity logs it and goes on).</summary>
        public static bool ThrowExceptions { get; set; }

        /// <summary>Exceptions thrown by message methods and coroutines since the last Reset.</summary>
        public static IList<Exception> Exceptions
        {
            get { return LoggedExceptions; }
        }

        /// <summary>Application.persistentDataPath. Default: a folder under the system temp dir.</summary>
        public static string PersistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    Directory.CreateDirectory(value);
                }
            }
        }

        /// <summary>Application.dataPath. Default: the program's folder.</summary>
        public static string DataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>Application.isEditor (false unless a test sets it).</summary>
        public static bool IsEditor { get; set; }

        public static string Identifier { get; set; } = "com.example.game";

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int ScreenWidth { get; set; } = 1080;

        public static int ScreenHeight { get; set; } = 1920;

        /// <summary>Input.mousePosition.</summary>
        public static Vector3 MousePosition { get; set; }

        // ---- frames ----

        /// <summary>
        /// One frame: pending scene loads, Start for new behaviours, Update for all, coroutines,
        /// Ticked(FrameTime), then the destroys asked for during the frame.
        /// </summary>
        public static void Frame()
        {
            if (InFrame)
            {
                throw new InvalidOperationException("Engine.Frame() called from inside a frame.");
            }
            InFrame = true;
            try
            {
                Time.Advance(FrameTime);
                Input.BeginFrame();
                SceneManagement.SceneManager.RunPendingLoads();
                EngineObjects.RunStartAndUpdate();
                EngineCoroutines.RunFrame();
                Action<float> ticked = Ticked;
                if (ticked != null)
                {
                    ticked(FrameTime);
                }
                EngineObjects.FlushDestroys();
            }
            finally
            {
                InFrame = false;
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs as many frames as cover the given time (at least one when seconds &gt; 0).</summary>
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4));
        }

        /// <summary>
        /// Raises Resetting, destroys every object at once, forgets live objects, coroutines,
        /// pending loads, input and logged exceptions, and sets the time back to 0. Registered
        /// scenes and resources stay.
        /// </summary>
        public static void Reset()
        {
            Action resetting = Resetting;
            if (resetting != null)
            {
                resetting();
            }
            bool throwExceptions = ThrowExceptions;
            ThrowExceptions = false;
            try
            {
                // OnDisable and OnDestroy still run; what they throw is only logged.
                EngineObjects.Clear();
            }
            finally
            {
                ThrowExceptions = throwExceptions;
            }
            EngineCoroutines.Clear();
            SceneManagement.SceneManager.ResetState();
            Time.ResetTime();
            Input.ResetState();
            LoggedExceptions.Clear();
            MousePosition = Vector3.zero;
        }

        // ---- registries ----

        /// <summary>SceneManager.LoadScene(name) destroys the scene's objects and runs builder.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            Scenes[name] = builder;
        }

        internal static Action FindScene(string name)
        {
            Action builder;
            return Scenes.TryGetValue(name, out builder) ? builder : null;
        }

        internal static string SceneNameAt(int index)
        {
            int i = 0;
            foreach (string name in Scenes.Keys)
            {
                if (i++ == index)
                {
                    return name;
                }
            }
            return null;
        }

        /// <summary>Resources.Load(path) returns asset (a prefab from CreatePrefab, a TextAsset, ...).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            Resources[path] = asset;
        }

        internal static Object FindResource(string path)
        {
            Object asset;
            if (path != null && Resources.TryGetValue(path, out asset) && asset)
            {
                return asset;
            }
            return null;
        }

        /// <summary>
        /// A prefab asset: an object that never gets messages, is never found by Find or
        /// FindObjectOfType and survives scene loads and Reset. Instantiate it to get live copies.
        /// With a parent, the new object is made under it (a child inside a prefab) without any
        /// message. Children and components added under a prefab are part of it.
        /// </summary>
        public static GameObject CreatePrefab(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name, true);
            if (parent == null)
            {
                go._isAsset = true;
            }
            else
            {
                go.transform.AttachTo(parent);
            }
            go._suspended = false;
            EngineObjects.RefreshTree(go);
            return go;
        }

        /// <summary>Makes an existing object (and its children) a prefab asset; it gets OnDisable if it was live.</summary>
        public static void MakePrefab(GameObject go)
        {
            if (go.transform.parent != null)
            {
                go.transform.SetParent(null, true);
            }
            go._isAsset = true;
            EngineObjects.RefreshTree(go);
        }

        /// <summary>Seeds UnityEngine.Random.</summary>
        public static void Seed(int seed)
        {
            Random.InitState(seed);
        }

        // ---- input ----

        /// <summary>The key is down (GetKeyDown, GetKey) during the next frame and up (GetKeyUp) the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>The mouse wheel turns by delta during the next frame.</summary>
        public static void ScrollMouse(float delta)
        {
            Input.Scroll(delta);
        }

        /// <summary>The key goes down on the next frame and stays held until ReleaseKey.</summary>
        public static void HoldKey(KeyCode key)
        {
            Input.Hold(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Release(key);
        }

        /// <summary>Mouse button 0/1/2 is down during the next frame and up the frame after.</summary>
        public static void ClickMouse(int button)
        {
            Input.Press(KeyCode.Mouse0 + button);
        }

        // ---- errors ----

        /// <summary>Logs an exception thrown by game code (and rethrows it when ThrowExceptions is set).</summary>
        public static void ReportException(Exception e)
        {
            LoggedExceptions.Add(e);
            if (ThrowExceptions)
            {
                ExceptionDispatchInfo.Capture(e).Throw();
            }
            Debug.LogException(e);
        }
    }
}
