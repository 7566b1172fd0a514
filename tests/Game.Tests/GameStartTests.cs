/*
 * Starts the game through GameScene on fresh save folders and checks the rendered screen, the
 * in-memory state and the save.json written to disk. NewSaveDir makes a unique folder under the
 * temp path, seeded with a serialized JsonSave when one is given, and SavedFile reads that file
 * back; other test classes reuse both. Input goes through GameScene.Click and GameScene.Run, and
 * one test drives Program.Main over redirected console streams.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Domain;
using Audio;
using Host;
using JsonFx.Json;
using State;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameStartTests
    {
        /// <summary>
        /// A new persistent data folder, with the save in it when one is given.
        /// </summary>
        internal static string NewSaveDir(JsonSave save = null)
        {
            // A new GUID per call keeps each test's folder apart, so no run finds another's save.
            var dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // With no save given, the folder stays empty, which the game treats as a first run.
            if (save != null) File.WriteAllText(Path.Combine(dir, "save.json"), JsonWriter.Serialize(save));
            return dir;
        }

        internal static JsonSave SavedFile(string dir)
        {
            return JsonReader.Deserialize<JsonSave>(File.ReadAllText(Path.Combine(dir, "save.json")));
        }

        [Fact]
        public void FirstRunShowsTheNewSaveAndWritesIt()
        {
            var dir = NewSaveDir();
            GameScene.Start(dir);
            var screen = GameScene.Render();
            Assert.Contains("TitleVM.M3Puzzle: 1\n", screen);
            Assert.Contains("TitleVM.M3Lives: 5\n", screen);
            Assert.DoesNotContain("View: MessageView", screen);
            var saved = SavedFile(dir);
            Assert.Equal(1, saved.bunldeVersionCode);
            Assert.Equal(1, saved.Version);
        }

        [Fact]
        public void MusicPlayedWhileTheMusicFadesOutPlaysOnAtItsVolume()
        {
            GameScene.Start(null);
            var music = AudioManager.Instance.GetComponents<AudioSource>()[0];
            // Half a second into the fade-out, new music is asked for. Three seconds later the
            // first AudioSource must be playing that clip at volume 0.3, not faded to silence.
            AudioManager.Instance.SmoothStopAllMusic();
            Engine.RunSeconds(0.5f);
            var clip = new AudioClip {name = "NextMusic"};
            AudioManager.Instance.PlayInBackground(0, clip);
            Engine.RunSeconds(3f);
            Assert.Same(clip, music.clip);
            Assert.True(music.isPlaying);
            Assert.Equal(0.3f, music.volume, 3);
        }

        [Fact]
        public void SoundButtonIsSavedAndReadOnTheNextRun()
        {
            var dir = NewSaveDir();
            GameScene.Start(dir);
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.SoundButton");
            Assert.True(SavedFile(dir).isSoundOff);

            // A second Start on the same folder must read the saved flag back into StateHolder and
            // into the settings view.
            GameScene.Start(dir);
            Assert.True(StateHolder.Instance.Save.isSoundOff);
            GameScene.Click("TitleVM.OpenSettings");
            Assert.Contains("SettingsView.IsSoundOff: visible", GameScene.Render());
        }

        [Fact]
        public void TheTitlesSoundButtonTurnsTheSoundOffAndTheSettingsOneOnAgain()
        {
            var dir = NewSaveDir();
            GameScene.Start(dir);
            // The click comes before settings is opened; the test expects it to turn sound off,
            // and the settings button to turn it back on.
            GameScene.Click("SettingsView.SoundButton");
            Assert.True(SavedFile(dir).isSoundOff);
            GameScene.Click("TitleVM.OpenSettings");
            Assert.Contains("SettingsView.IsSoundOff: visible", GameScene.Render());
            GameScene.Click("SettingsView.SoundButton");
            Assert.False(SavedFile(dir).isSoundOff);
        }

        [Fact]
        public void SaveWithMostVersionsWinsAndEachSaveCountsUp()
        {
            // The loaded save has Version 7, and one SaveGame writes 8.
            var dir = NewSaveDir(new JsonSave {Version = 7, hints = 4, bunldeVersionCode = 1});
            GameScene.Start(dir);
            Assert.Equal(4, StateHolder.Instance.Save.hints);
            StateHolder.Instance.SaveGame();
            Assert.Equal(8, SavedFile(dir).Version);
        }

        [Fact]
        public void ADamagedSaveGivesANewOneAndTheNextSaveIsGood()
        {
            var dir = NewSaveDir(new JsonSave {currentM3Puzzle = 3, Version = 4});
            var file = Path.Combine(dir, "save.json");
            // Keeping only the first 30 characters leaves broken JSON. The game must then start
            // over on a new save written at Version 1.
            File.WriteAllText(file, File.ReadAllText(file).Substring(0, 30));
            GameScene.Start(dir);
            var screen = GameScene.Render();
            Assert.Contains("TitleVM.M3Puzzle: 1\n", screen);
            Assert.Contains("TitleVM.M3Lives: 5\n", screen);
            Assert.Equal(1, SavedFile(dir).Version);
        }

        [Fact]
        public void UpdateWithProgressOffersAHint()
        {
            // A completed level with no bundle version code set brings the update message.
            // Accepting it raises hints from 2 to 3 and saves code 1.
            var save = new JsonSave {hints = 2};
            save.completed.Add("1");
            var dir = NewSaveDir(save);
            GameScene.Start(dir);
            Assert.Contains("MessageView.Text: thank_you_for_update", GameScene.Render());
            GameScene.Click("MessageView.Click");
            Assert.Equal(3, SavedFile(dir).hints);
            Assert.Equal(1, SavedFile(dir).bunldeVersionCode);
            Assert.DoesNotContain("View: MessageView", GameScene.Render());
        }

        /// <summary>
        /// Play tapped while the update message shrinks away: the coming-soon message shows, and
        /// the closed one stays closed.
        /// </summary>
        [Fact]
        public void AMessageOpenedWhileTheLastOneClosesIsShown()
        {
            var save = new JsonSave {currentM3Puzzle = 47};
            save.completed.Add("1");
            var dir = NewSaveDir(save);
            GameScene.Start(dir);
            // The message's item is pressed directly, and only five frames run after it, so the
            // message is still closing when Play is tapped.
            UnityEngine.Object.FindObjectsOfType<Assets.TK2DEasyBinding.Bindings.tk2dOnClickBinding>()
                .First(b => b.Path == "MessageView.Click").GetComponent<tk2dUIItem>().SimulateClick();
            Engine.RunFrames(5);
            GameScene.Click("TitleVM.PlayM3");
            var screen = GameScene.Render();
            Assert.Contains("MessageView.Text: new_levels_coming_soon", screen);
            Assert.DoesNotContain("thank_you_for_update", screen);
            // The update reward of one hint was still saved.
            Assert.Equal(1, SavedFile(dir).hints);
        }

        [Fact]
        public void PastTheLastPuzzleNewLevelsAreComingSoon()
        {
            // Puzzle 47 is past the last one, so Play keeps the title scene and shows the
            // coming-soon message.
            var dir = NewSaveDir(new JsonSave {currentM3Puzzle = 47, bunldeVersionCode = 1});
            GameScene.Start(dir);
            GameScene.Click("TitleVM.PlayM3");
            var screen = GameScene.Render();
            Assert.Contains("Scene: TitleScene", screen);
            Assert.Contains("MessageView.Text: new_levels_coming_soon", screen);
        }

        [Fact]
        public void EscapeClosesTheTopmostViewFirst()
        {
            GameScene.Start(NewSaveDir());
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.LanguageButton");
            // Each Escape must close only the topmost view: language select first, then settings.
            GameScene.Run(new[] {"key", "Escape"});
            var screen = GameScene.Render();
            Assert.Contains("View: SettingsView", screen);
            Assert.DoesNotContain("View: LanguageSelectView", screen);
            GameScene.Run(new[] {"key", "Escape"});
            screen = GameScene.Render();
            Assert.Contains("View: TitleView", screen);
            Assert.DoesNotContain("View: SettingsView", screen);
        }

        [Fact]
        public void LanguagePickSetsTheLanguage()
        {
            // The added translation makes "Deutsch" a known language, and the test expects it at
            // index 1 of the list.
            I2.Loc.LocalizationManager.AddTranslation("Deutsch", "completed_text", "{0}% geschafft");
            GameScene.Start(NewSaveDir());
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.LanguageButton");
            GameScene.Click("LanguageSelectView.Languages", 1);
            Assert.Equal("Deutsch", I2.Loc.LocalizationManager.CurrentLanguage);
            Assert.Contains("SettingsView.LanguageSprite: Deutsch", GameScene.Render());
        }

        [Fact]
        public void AMistypedCommandPrintsAnErrorAndTheNextOneRuns()
        {
            var output = new StringWriter();
            var stdout = Console.Out;
            var stdin = Console.In;
            // The three input lines feed Program.Main. The streams are restored in finally, so
            // later tests keep the real console even if Main throws.
            Console.SetIn(new StringReader("click TitleVM.Nope\nshow\nquit\n"));
            Console.SetOut(output);
            try
            {
                Program.Main(new[] {"game"});
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetIn(stdin);
            }
            var text = output.ToString();
            Assert.Contains("Error: click TitleVM.Nope: ", text);
            // Searching only after the error text proves that show still ran after the failed
            // click.
            Assert.Contains("Scene: TitleScene", text.Substring(text.IndexOf("Error: click")));
        }

        [Fact]
        public void ResetProgressStartsANewSave()
        {
            // Resetting keeps counting versions, 5 to 6, while progress starts over at puzzle 1.
            var dir = NewSaveDir(new JsonSave {currentM3Puzzle = 3, bunldeVersionCode = 1, Version = 5});
            GameScene.Start(dir);
            GameScene.Click("TitleVM.OpenSettings");
            GameScene.Click("SettingsView.ResetGameProgress");
            Assert.Equal(1, SavedFile(dir).currentM3Puzzle);
            Assert.Equal(6, SavedFile(dir).Version);
            GameScene.Click("SettingsView.Back");
            Assert.Contains("TitleVM.M3Puzzle: 1\n", GameScene.Render());
        }
    }
}
