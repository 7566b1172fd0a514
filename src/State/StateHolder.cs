using Assets.MeldeFen.Common.Utils;
using Assets.Scripts;
using Assets.Scripts.Domain;
using MeldeFen.TK2DEasyBinding.MonoView;

namespace State
{
    /// <summary>
    /// The game's state, kept across scene loads: the save from the persistent data folder, and
    /// the index and build values bundled as text assets.
    /// </summary>
    public class StateHolder : AbstractLazySingleton<StateHolder>
    {
        private const string SaveFileName = "save.json";

        public JsonSave Save;
        public JsonIndex Index;
        public JsonBuildValues BuildValues;
        public JsonPuzzle HopoverPuzzle;
        public string intent;

        protected override void Setup()
        {
            DontDestroyOnLoad(gameObject);
            Save = NewFileUtils.GetBestPersistentFile<JsonSave>(SaveFileName, save => (int) save.Version) ?? new JsonSave();
            Index = FileUtils_Blackies.LoadAndDeserializeFromAsset<JsonIndex>(FileUtils_Blackies.LoadTextAsset("Index"));
            BuildValues = FileUtils_Blackies.LoadAndDeserializeFromAsset<JsonBuildValues>(FileUtils_Blackies.LoadTextAsset("BuildValues"));
        }

        public void SaveGame()
        {
            Save.Version++;
            FileUtils_Blackies.SafeWriteToFile(Save, SaveFileName);
        }

        /// <summary>
        /// AdMob runs this when it is first made; the ad network's stand-in needs no set-up.
        /// </summary>
        public void InitializeAdMob()
        {
        }

        public void UpdateLocalNotification()
        {
            UnityEngine.Debug.Log("StateHolder: UpdateLocalNotification");
        }

        public static string GetTranslation(string key)
        {
            return Constants.GetPlatformDependentLocalization(key);
        }
    }
}
