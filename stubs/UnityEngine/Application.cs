// Stand-in for Unity's Application, Screen and RuntimePlatform (UnityEngine): values come from Engine.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Engine.PersistentDataPath; }
        }

        public static string dataPath
        {
            get { return Engine.DataPath; }
        }

        public static bool isEditor
        {
            get { return Engine.IsEditor; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// Always false here, even when Engine reports Android; in Unity it is true on Android and
        /// iOS.
        /// </summary>
        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static string identifier
        {
            get { return Engine.Identifier; }
        }

        public static string version { get; set; } = "1.0";

        public static RuntimePlatform platform
        {
            get { return Engine.Platform; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Only logs here; Unity's Quit closes the player and is ignored in the Editor.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15,
        Russian = 30,
        Spanish = 34,
        Unknown = 42
    }

    public static class Screen
    {
        public static int width
        {
            get { return Engine.ScreenWidth; }
        }

        public static int height
        {
            get { return Engine.ScreenHeight; }
        }

        public static float dpi
        {
            get { return 160f; }
        }
    }
}
