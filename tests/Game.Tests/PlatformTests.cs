using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Domain;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using Host;
using JsonFx.Json;
using State;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The digger board, and what goes through the platform on a device: the cloud save and the
    /// notifications.
    /// </summary>
    public class PlatformTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the class after each test, so the open answer forced by the failing-open
        /// test goes back to Success before the next test.
        /// </summary>
        public void Dispose()
        {
            PlayGamesPlatform.OpenAnswers = SavedGameRequestStatus.Success;
        }

        /// <summary>
        /// Writes the local save into a fresh directory and, if a cloud save is given, serializes
        /// it to the cloud save file. It then starts the scene on that directory with the third
        /// argument true. It returns the directory so a test can read files back or restart on it.
        /// </summary>
        private static string DeviceGame(JsonSave save, JsonSave cloud = null)
        {
            var dir = GameStartTests.NewSaveDir(save);
            // The folder is created even when no cloud save is given; the test that turns cloud
            // saves on reads the snapshot back from it.
            Directory.CreateDirectory(Path.Combine(dir, "PlayGames"));
            if (cloud != null) File.WriteAllText(Path.Combine(dir, "PlayGames", "play_services_save"), JsonWriter.Serialize(cloud));
            GameScene.Start(dir, null, true);
            return dir;
        }

        [Fact]
        public void TheDiggerBoardIsLaidOutOnceAPointAndBackShowsTheTitle()
        {
            GameScene.Start(null);
            GameScene.Click("TitleVM.PlayDigger");
            // Escape goes back to the title before the board is opened a second time, so the
            // counts below cover a board laid out twice.
            GameScene.Run(new[] {"key", "Escape"});
            Assert.Contains("View: TitleView", GameScene.Render());
            GameScene.Click("TitleVM.PlayDigger");
            var parts = UnityEngine.Object.FindObjectOfType<DiggerGameController>().GetComponentsInChildren<DiggerPartController>();
            // 25 parts with 25 distinct points means the second opening neither adds parts nor
            // repeats a point.
            Assert.Equal(25, parts.Length);
            Assert.Equal(25, parts.Select(p => p.point).Distinct().Count());
            Assert.DoesNotContain("View: TitleView", GameScene.Render());
        }

        [Fact]
        public void TurningTheCloudSaveOnAsksOnceThenWritesTheSnapshot()
        {
            var dir = DeviceGame(new JsonSave());
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.ToggleCloudSave");
            Assert.Contains("MessageView.Text: google_auth_ask", GameScene.Render());
            // Click answers yes to the ask. The cloud file must then hold the current save, with
            // cloud saves on and the same Version.
            GameScene.Click("MessageView.Click");
            var cloud = JsonReader.Deserialize<JsonSave>(File.ReadAllText(Path.Combine(dir, "PlayGames", "play_services_save")));
            Assert.True(cloud.IsCloudSaveEnabled);
            Assert.Equal(StateHolder.Instance.Save.Version, cloud.Version);
            Assert.Contains("SettingsView.CloudSaveButtonText: on", GameScene.Render());
        }

        /// <summary>
        /// The yes of the ask opens the newer-save message; once that is answered, the ask that
        /// was answered stays closed.
        /// </summary>
        [Fact]
        public void TheYesOfTheAskShowsTheNewerCloudSaveAndTheAskStaysClosed()
        {
            // The local Version 15 is above 10, so the cloud save at 20 does not replace it at the
            // start.
            DeviceGame(new JsonSave {Version = 15, bunldeVersionCode = 1}, new JsonSave {IsCloudSaveEnabled = true, currentM3Puzzle = 3, Version = 20});
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.ToggleCloudSave");
            GameScene.Click("MessageView.Click");
            Assert.Contains("MessageView.Text: cloud_save_is_newer", GameScene.Render());
            // Click1 answers the newer-save message; after it the ask already answered must not
            // come back.
            GameScene.Click("MessageView.Click1");
            Assert.DoesNotContain("google_auth_ask", GameScene.Render());
        }

        [Fact]
        public void ACloudSaveThatFailsToOpenStillHidesTheLoadingView()
        {
            DeviceGame(new JsonSave());
            // Opening the cloud save now reports InternalError. The loading view must still be
            // gone and the setting still shows on.
            PlayGamesPlatform.OpenAnswers = SavedGameRequestStatus.InternalError;
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.ToggleCloudSave");
            GameScene.Click("MessageView.Click");
            var screen = GameScene.Render();
            Assert.DoesNotContain("View: LoadingView", screen);
            Assert.Contains("SettingsView.CloudSaveButtonText: on", screen);
        }

        [Fact]
        public void DecliningTheCloudSaveShowsItOff()
        {
            DeviceGame(new JsonSave());
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.ToggleCloudSave");
            // Click1 declines the ask, so the save keeps cloud saves off.
            GameScene.Click("MessageView.Click1");
            Assert.False(StateHolder.Instance.Save.IsCloudSaveEnabled);
            Assert.Contains("SettingsView.CloudSaveButtonText: off", GameScene.Render());
        }

        /// <summary>
        /// A newer cloud save replaces a local one of Version 10 or less at the start; a later local
        /// one gets the ask, and stays until the player says yes.
        /// </summary>
        [Fact]
        public void ANewerCloudSaveReplacesAnEarlyLocalOneAndIsOfferedForALaterOne()
        {
            // Both saves have cloud saves on and already hold the google_auth_ask event. The
            // Versions are set apart because the same objects are reused below.
            var on = new JsonSave {IsCloudSaveEnabled = true, Events = {"google_auth_ask"}};
            on.Version = 5;
            var cloud = new JsonSave {IsCloudSaveEnabled = true, Events = {"google_auth_ask"}, currentM3Puzzle = 3, Version = 9};
            // Local Version 5 is at most 10 and the cloud's 9 is newer, so the cloud save is
            // loaded at the start and the puzzle becomes 3.
            DeviceGame(on, cloud);
            Assert.Equal(3, StateHolder.Instance.Save.currentM3Puzzle);

            // With Versions 15 and 20 the local save stays at puzzle 1. It changes to 3 only once
            // the newer-save message is answered with Click.
            on.Version = 15;
            cloud.Version = 20;
            DeviceGame(on, cloud);
            Assert.Equal(1, StateHolder.Instance.Save.currentM3Puzzle);
            Assert.Contains("MessageView.Text: cloud_save_is_newer", GameScene.Render());
            GameScene.Click("MessageView.Click");
            Assert.Equal(3, StateHolder.Instance.Save.currentM3Puzzle);
        }

        /// <summary>
        /// A daily box picked schedules the notification of the next one; turned off,
        /// the notifications are cancelled and none is scheduled.
        /// </summary>
        [Fact]
        public void ThePickedDailyBoxSchedulesTheNextAndNotificationsOffCancelIt()
        {
            var dir = DeviceGame(new JsonSave {bunldeVersionCode = 1});
            // Console output is captured because the scheduling and cancelling of notifications
            // are read from it.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            GameScene.Click("TitleVM.PlayM3");
            GameScene.Click("M3StartView.OpenDSLView");
            // Pressing cell 1,1 in the daily box view picks a box, which must schedule
            // notification 1.
            GameScene.Run(new[] {"press", "1,1"});
            Assert.Contains("Notification 1 in ", output.ToString());
            // The scene is restarted on the same directory before the settings change.
            GameScene.Start(dir, null, true);
            GameScene.Click("TitleVM.OpenSettings");
            // The buffer is cleared so only output from the toggle is checked for the cancel and
            // for no notification 2.
            output.GetStringBuilder().Clear();
            GameScene.Click("SettingsView.ToggleNotifications");
            Console.SetOut(console);
            Assert.True(StateHolder.Instance.Save.isNotificationsOff);
            Assert.Contains("Notifications cancelled", output.ToString());
            Assert.DoesNotContain("Notification 2", output.ToString());
        }
    }
}
