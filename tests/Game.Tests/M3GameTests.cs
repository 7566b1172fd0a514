/*
 * Runs the match-3 mode through the whole game flow: title, start view, board, pause, victory,
 * out-of-moves and try-again views, checking the rendered screen and the saved file. StartLevel
 * and Run are shared with M3ExtrasTests. Some tests register their own puzzle JSON as the resource
 * M3Puzzles/1 after Start and before PlayM3, so level 1 loads that board. The ad test captures
 * console output and restores it in a finally block.
 */
using System;
using System.IO;
using Assets.Scripts.Domain;
using Host;
using State;
using View.PauseViewBahaviour;
using Xunit;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.VictoryViewBehaviour;
using UnityEngine;

namespace Game.Tests
{
    public class M3GameTests
    {
        /// <summary>
        /// The game started on a save, from the title into the level's start view.
        /// </summary>
        internal static string StartLevel(JsonSave save)
        {
            // Every save here gets bunldeVersionCode 1, as the tests that build their own save set
            // it too.
            save.bunldeVersionCode = 1;
            var dir = GameStartTests.NewSaveDir(save);
            GameScene.Start(dir, 1);
            GameScene.Click("TitleVM.PlayM3");
            return dir;
        }

        internal static string Run(string command)
        {
            return GameScene.Run(command.Split(' '));
        }

        [Fact]
        public void LevelStartsPausesRestartsAndAWinLeadsToTheNextLevel()
        {
            var dir = StartLevel(new JsonSave());
            var screen = GameScene.Render();
            Assert.Contains("Scene: M3Scene", screen);
            Assert.Contains("M3StartView.LevelName: 1\n", screen);
            Assert.Contains("Target: CollectTokens Red 0/10", screen);

            Assert.Contains("M3BoardView.Steps: 0/25", Run("click M3StartView.Click"));
            var restarts = 0;
            // The restart is counted through the pause view's singleton event, which must fire
            // exactly once.
            SimpleSingleton<M3PauseViewBehaviour>.Instance.M3RestartEvent += () => restarts++;
            Run("swap 0 0 1 0");
            Run("click M3BoardView.Pause");
            // After one swap, the restart goes back to the start view with the steps again at
            // 0/25.
            screen = Run("click PauseView.Restart");
            Assert.Contains("View: M3StartView", screen);
            Assert.Contains("M3BoardView.Steps: 0/25", screen);
            Assert.Equal(1, restarts);

            Run("click M3StartView.Click");
            Assert.Contains("View: M3VictoryView", Run("auto 200"));
            screen = Run("click M3VictoryView.Next");
            Assert.Contains("M3StartView.LevelName: 2\n", screen);
            Assert.DoesNotContain("View: M3VictoryView", screen);
            // After the win, the next puzzle is 2 and two plays are counted in the save.
            Assert.Equal(2, GameStartTests.SavedFile(dir).currentM3Puzzle);
            Assert.Equal(2, GameStartTests.SavedFile(dir).playedM3Games);

            // Starting again on the same directory, the title shows puzzle 2, read back from the
            // save.
            GameScene.Start(dir);
            Assert.Contains("TitleVM.M3Puzzle: 2\n", GameScene.Render());
        }

        [Fact]
        public void AFreedButterflyCountsTowardItsGoalAndWinsTheLevel()
        {
            GameScene.Start(GameStartTests.NewSaveDir(new JsonSave {bunldeVersionCode = 1}), 1);
            Engine.RegisterResource("M3Puzzles/1", new TextAsset("{\"width\": 4, \"height\": 4, \"steps\": 5, \"colors\": 4, " +
                "\"targets\": [{\"type\": \"Butterfly\", \"amount\": 1}], \"tokens\": [{\"x\": 0, \"y\": 1, \"name\": \"ButterflyToken\"}]}"));
            GameScene.Click("TitleVM.PlayM3");
            Assert.Contains("Butterfly:None Simple:Green Simple:Blue Simple:Blue", Run("click M3StartView.Click"));
            // The single swap frees the butterfly, the one goal reads 1/1 and the victory view
            // shows, not try again.
            var screen = Run("swap 1 0 2 0");
            Assert.Contains("Target: Butterfly All 1/1", screen);
            Assert.Contains("View: M3VictoryView", screen);
            Assert.DoesNotContain("View: M3TryAgainView", screen);
        }

        /// <summary>
        /// The one move pops three blues and no green: each goal's row counts its own colour.
        /// </summary>
        [Fact]
        public void OutOfMovesShowsWhatWasCollectedOfTheGoalsOwnColour()
        {
            GameScene.Start(GameStartTests.NewSaveDir(new JsonSave {bunldeVersionCode = 1}), 1);
            // A German text is added for collected_n so the view shows numbers; without it the key
            // itself is rendered, as in the continue test.
            I2.Loc.LocalizationManager.AddTranslation("Deutsch", "collected_n", "{0} von {1}");
            I2.Loc.LocalizationManager.CurrentLanguage = "Deutsch";
            Engine.RegisterResource("M3Puzzles/1", new TextAsset("{\"width\": 4, \"height\": 4, \"steps\": 1, \"colors\": 4, " +
                "\"targets\": [{\"type\": \"CollectTokens\", \"tokenColor\": \"Green\", \"amount\": 10}, " +
                "{\"type\": \"CollectTokens\", \"tokenColor\": \"Blue\", \"amount\": 8}]}"));
            GameScene.Click("TitleVM.PlayM3");
            Run("click M3StartView.Click");
            // The one allowed step; for example, the goals then read 0 von 10 and 3 von 8.
            var screen = Run("swap 2 0 2 1");
            Assert.Contains("View: M3OutOfMovesView", screen);
            Assert.Contains("M3OutOfMovesView.Targets: 0 von 10, 3 von 8", screen);
        }

        [Fact]
        public void NextPastTheLastLevelSaysNewLevelsComeSoon()
        {
            var dir = StartLevel(new JsonSave {currentM3Puzzle = 46});
            // The victory view's OnClickNext is called directly, without playing, and Settle lets
            // its work finish before the render.
            SimpleSingleton<M3VictoryViewBehavior>.Instance.OnClickNext();
            GameScene.Settle();
            var screen = GameScene.Render();
            Assert.Contains("MessageView.Text: new_levels_coming_soon", screen);
            Assert.Equal(47, GameStartTests.SavedFile(dir).currentM3Puzzle);
        }

        [Fact]
        public void OutOfMovesContinuesForCoinsWithABonusThenTryAgainLeadsToTheTree()
        {
            // Level 3 with 200 coins, enough for two continues at 100 each.
            var dir = StartLevel(new JsonSave {currentM3Puzzle = 3, coins = 200});
            Run("click M3StartView.Click");
            var screen = Run("auto 200");
            Assert.Contains("View: M3OutOfMovesView", screen);
            Assert.Contains("M3OutOfMovesView.Targets: collected_n", screen);

            // The first continue costs 100 coins and adds five moves, from 3/3 to 3/8.
            screen = Run("click M3OutOfMovesView.Click");
            Assert.Contains("M3BoardView.Steps: 3/8", screen);
            Assert.DoesNotContain("View: M3OutOfMovesView", screen);
            Assert.Equal(100, GameStartTests.SavedFile(dir).coins);
            Run("auto 200");
            // The second continue in the level is of the second grade: a bomb of a match of five.
            screen = Run("click M3OutOfMovesView.Click");
            Assert.Contains("M3BoardView.Steps: 8/13", screen);
            Assert.Contains("BombMatch5:", screen);
            Assert.Equal(0, GameStartTests.SavedFile(dir).coins);

            Run("auto 200");
            // A third continue with no coins left adds no moves, so Back leads to the try-again
            // view.
            Assert.Contains("M3BoardView.Steps: 13/13", Run("click M3OutOfMovesView.Click"));
            Assert.Contains("View: M3TryAgainView", Run("click M3OutOfMovesView.Back"));
            // Try again goes back to the start view of the same level, with its green goal at 0/30
            // again.
            screen = Run("click M3TryAgainView.Click");
            Assert.Contains("View: M3StartView", screen);
            Assert.Contains("Target: CollectTokens Green 0/30", screen);
            Assert.DoesNotContain("View: M3VictoryView", screen);

            Run("click M3StartView.Click");
            Run("auto 200");
            Run("click M3OutOfMovesView.Back");
            // Back from try again leaves the level for the tree scene.
            Assert.Contains("Scene: TreeScene", Run("click M3TryAgainView.Back"));
        }

        [Fact]
        public void EveryFifteenthRetryShowsAnInterstitialUnlessThePlayerPaid()
        {
            // Ad messages are written to the console, so the output is captured here and restored
            // in finally even when an assertion fails.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                StartLevel(new JsonSave {currentM3Puzzle = 3, playedM3Games = 14});
                Retry();
                // The first chance only loads an interstitial.
                Assert.DoesNotContain("InterstitialAd", output.ToString());
                // At 29 played games the retry shows the interstitial.
                StateHolder.Instance.Save.playedM3Games = 29;
                Retry();
                Assert.Contains("Ads: InterstitialAd YOUR_INTERSTITIAL_AD_UNIT_ID shown", output.ToString());

                // The cleared output must show no interstitial across both the retry at 44 and the
                // paid one at 59.
                output.GetStringBuilder().Clear();
                StateHolder.Instance.Save.playedM3Games = 44;
                Retry();
                StateHolder.Instance.Save.playedM3Games = 59;
                StateHolder.Instance.Save.purchases = 1;
                Retry();
                Assert.DoesNotContain("InterstitialAd", output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// One lost attempt: start, play out the moves, refuse the continue and try again, which
        /// ends on the start view.
        /// </summary>
        private static void Retry()
        {
            Run("click M3StartView.Click");
            Run("auto 200");
            Run("click M3OutOfMovesView.Back");
            Run("click M3TryAgainView.Click");
        }
    }
}
