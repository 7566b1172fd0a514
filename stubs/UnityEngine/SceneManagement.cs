// Stand-in for Unity's UnityEngine.SceneManagement: a scene is a builder registered through Engine.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly string _name;
        private readonly int _handle;

        internal Scene(string name, int handle)
        {
            _name = name;
            _handle = handle;
        }

        public string name
        {
            get { return _name; }
        }

        public bool isLoaded
        {
            get { return _name != null; }
        }

        public bool IsValid()
        {
            return _name != null;
        }

        public int buildIndex
        {
            // Always -1 in this stub, unlike Unity, where a scene from the build settings reports
            // its index there.
            get { return -1; }
        }

        public bool Equals(Scene other)
        {
            return _handle == other._handle;
        }

        public override bool Equals(object obj)
        {
            return obj is Scene && Equals((Scene)obj);
        }

        public override int GetHashCode()
        {
            return _handle;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a._handle == b._handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a._handle != b._handle;
        }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene(string.Empty, 0);
        private static int _handles;
        private static readonly List<PendingLoad> Pending = new List<PendingLoad>();

        private sealed class PendingLoad
        {
            internal string Name;
            internal LoadSceneMode Mode;
            internal AsyncOperation Operation;
        }

        /// <summary>Raised after a scene's builder has run.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static event Action<Scene> sceneUnloaded;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static int sceneCount
        {
            // Always 1 in this stub, even after additive loads, unlike Unity, which counts every
            // loaded scene.
            get { return 1; }
        }

        /// <summary>
        /// Destroys the objects of the current scene (not those kept with DontDestroyOnLoad), runs
        /// the builder registered for sceneName and raises sceneLoaded. Called from outside a frame
        /// (the host) it loads at once; called by game code during a frame it loads at the start
        /// of the next frame, like Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Engine.InFrame)
            {
                Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Operation = new AsyncOperation() });
                return;
            }
            Load(sceneName, mode);
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            Action builder = Engine.FindScene(sceneName);
            if (builder == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered (Engine.RegisterScene).");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                Scene previous = _active;
                EngineObjects.DestroySceneObjects(false);
                if (sceneUnloaded != null && previous.IsValid() && previous.name.Length > 0)
                {
                    sceneUnloaded(previous);
                }
                _active = new Scene(sceneName, ++_handles);
                Time.MarkLevelLoad();
            }
            builder();
            Action<Scene, LoadSceneMode> loaded = sceneLoaded;
            if (loaded != null)
            {
                loaded(mode == LoadSceneMode.Single ? _active : new Scene(sceneName, ++_handles), mode);
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            string name = Engine.SceneNameAt(sceneBuildIndex);
            if (name == null)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
                return;
            }
            LoadScene(name);
        }

        /// <summary>The load happens at the start of the next frame; the operation is done then.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            Pending.Add(new PendingLoad { Name = sceneName, Mode = mode, Operation = operation });
            return operation;
        }

        internal static void RunPendingLoads()
        {
            if (Pending.Count == 0)
            {
                return;
            }
            PendingLoad[] loads = Pending.ToArray();
            Pending.Clear();
            foreach (PendingLoad load in loads)
            {
                Load(load.Name, load.Mode);
                load.Operation.Complete();
            }
        }

        // Engine.Reset: a fresh start, so the handlers added by the previous run go too.
        internal static void ResetState()
        {
            Pending.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            _active = new Scene(string.Empty, 0);
        }
    }
}
