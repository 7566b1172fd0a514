using System;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts;
using Assets.Scripts.Domain;
using MeldeFen.TK2DEasyBinding.MonoView;
using Platform;
using UnityEngine;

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
            Save = NewFileUtils.GetBestPersistentFile<JsonSave>(SaveFileName, save => save == null ? int.MinValue : (int) save.Version) ?? new JsonSave();
            Index = FileUtils_Blackies.LoadAndDeserializeFromAsset<JsonIndex>(FileUtils_Blackies.LoadTextAsset("Index"));
            BuildValues = FileUtils_Blackies.LoadAndDeserializeFromAsset<JsonBuildValues>(FileUtils_Blackies.LoadTextAsset("BuildValues"));
        }

        public void SaveGame()
        {
            Save.Version++;
            FileUtils_Blackies.SafeWriteToFile(Save, SaveFileName);
            Platf.Inst.SaveGameInCloud();
        }

        /// <summary>
        /// The notification of the next daily box, for the day after the last one was taken; none
        /// while notifications are off.
        /// </summary>
        public void UpdateLocalNotification()
        {
            Platf.Inst.CancelAllNotifications();
            if (Save.isNotificationsOff) return;
            var delay = Save.lastDLSDate.Date.AddDays(1) - DateTime.UtcNow;
            Platf.Inst.SendWithAppIcon(delay < TimeSpan.Zero ? TimeSpan.Zero : delay, GetTranslation("daily_box_title"), GetTranslation("daily_box_text"), Color.white);
        }

        /// <summary>
        /// AdMob runs this when it is first made; the ad network's stand-in needs no set-up.
        /// </summary>
        public void InitializeAdMob()
        {
        }

        public static string GetTranslation(string key)
        {
            return Constants.GetPlatformDependentLocalization(key);
        }
    }
}
