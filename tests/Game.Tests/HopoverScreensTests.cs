/*
 * Plays the hopover puzzle through GameScene clicks and commands, reading boards from
 * HopoverScene.Render and hint state from the saved file. StartGame seeds a save with
 * bunldeVersionCode 1, and BuyAStep spends a hint by opening the one-more view and confirming. A
 * bought step either puts a cat that never jumps to sleep, which is saved in sleepyLists, or shows
 * the next jump as a "Hint:" line. solutionOnLevels counts the steps bought per level.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Domain;
using Assets.Scripts.Grid;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using Host;
using State;
using Xunit;

namespace Game.Tests
{
    public class HopoverScreensTests
    {
        /// <summary>
        /// Starts the game on a save written into a new folder, past the update reward.
        /// </summary>
        internal static string StartGame(JsonSave save)
        {
            // With code 1 set, the start shows no update message to get in the way of the title's
            // buttons.
            save.bunldeVersionCode = 1;
            var dir = GameStartTests.NewSaveDir(save);
            GameScene.Start(dir);
            return dir;
        }

        private static void BuyAStep()
        {
            GameScene.Click("BoardView.Hint");
            GameScene.Click("OneMoreView.Click");
        }

        [Fact]
        public void AHintPutsACatThatNeverJumpsToSleepAndItStaysAsleepAfterRestart()
        {
            var dir = StartGame(new JsonSave {hints = 1});
            GameScene.Click("TitleVM.Play");
            BuyAStep();
            var saved = GameStartTests.SavedFile(dir);
            Assert.Equal(0, saved.hints);
            Assert.Equal(1, saved.solutionOnLevels["level1_1"]);
            Assert.Equal(new[] {1, 0}, saved.sleepyLists["level1_1"].list[0]);
            Assert.Contains("BoardView.HintsText: 0\n", GameScene.Render());
            Assert.Contains("SC FC .. SC F1", HopoverScene.Render());

            GameScene.Click("BoardView.Pause");
            // Restarting the level must render the board with the sleeping cat as before.
            GameScene.Click("PauseView.Restart");
            Assert.Contains("SC FC .. SC F1", HopoverScene.Render());
        }

        [Fact]
        public void AMoveOntoASleepingCatsCellPutsNoCatToSleep()
        {
            var dir = StartGame(new JsonSave {hints = 1});
            GameScene.Click("TitleVM.Play");
            BuyAStep();
            // The second jump lands on the sleeping cat's cell and must leave exactly one sleepy
            // entry saved.
            HopoverTests.Jump("0 0 2 0");
            Assert.Equal(".. SC .. .. F1\nMoves: \n", HopoverTests.Jump("3 0 1 0"));
            Assert.Single(GameStartTests.SavedFile(dir).sleepyLists["level1_1"].list);
        }

        [Fact]
        public void TheWalkthroughOfLevelTwoKeepsTheDoubleCatsHelmetAndWins()
        {
            var save = new JsonSave {hints = 4};
            save.completed.Add("level1_1");
            StartGame(save);
            GameScene.Click("TitleVM.Play");
            GameScene.Click("LevelsView.Click", 1);
            var boards = new List<string>();
            foreach (var cells in new[] {"3 1 1 1", "0 0 2 0", "2 0 2 2", "1 2 3 2"})
            {
                BuyAStep();
                // Each hint starts with the jump's source cell, the first three characters of the
                // command, such as "3 1".
                Assert.Contains("Hint: " + cells.Substring(0, 3), HopoverScene.Render());
                boards.Add(HopoverTests.Jump(cells));
            }
            Assert.StartsWith(".. SC .. F1\n.. SC dc ..\n", boards[0]);
            Assert.EndsWith("Win\n", boards[3]);
        }

        [Fact]
        public void WithNoHintsNothingIsSpent()
        {
            // Version 2 stays in the file, which shows nothing was saved when there was no hint to
            // spend.
            var dir = StartGame(new JsonSave {Version = 2});
            GameScene.Click("TitleVM.Play");
            BuyAStep();
            Assert.Contains("View: OneMoreView", GameScene.Render());
            Assert.Contains("SC SC .. SC F1", HopoverScene.Render());
            Assert.Equal(2, GameStartTests.SavedFile(dir).Version);
        }

        [Fact]
        public void TheWalkthroughSleepsTheCatsThatNeverJumpThenShowsTheOpenedJumps()
        {
            var dir = StartGame(new JsonSave {hints = 5});
            GameScene.Click("TitleVM.Play");
            // Two cats never jump, so the first two steps only put them to sleep and show no hint;
            // the third shows the jump from 0 0.
            Assert.Equal(2, Singleton<InputController>.Instance.GetNotJumpingMapEntities().Count);
            BuyAStep();
            BuyAStep();
            Assert.Contains("SC FC .. FC F1", HopoverScene.Render());
            Assert.DoesNotContain("Hint:", HopoverScene.Render());
            BuyAStep();
            Assert.Contains("Hint: 0 0", HopoverScene.Render());
            GameScene.Run(new[] {"jump", "0", "0", "2", "0"});
            Assert.DoesNotContain("Hint:", HopoverScene.Render());
            // Once the shown jump is made the hint is gone, and the next step has to be bought
            // again before the jump from 2 0 shows.
            GameScene.Click("BoardView.Hint");
            Assert.Contains("View: OneMoreView", GameScene.Render());
            GameScene.Click("OneMoreView.Click");
            Assert.Contains("Hint: 2 0", HopoverScene.Render());

            // The step is added through the handler itself, without the view.
            Views.Get<OneMoreViewHandler>().AddOneWalkthroughStep();
            Assert.Equal(4, GameStartTests.SavedFile(dir).solutionOnLevels["level1_1"]);
            GameScene.Run(new[] {"jump", "2", "0", "4", "0"});
            Assert.EndsWith("Win\n", HopoverScene.Render());
        }

        [Fact]
        public void TheLevelsListPlaysALevelAndPauseReturnsToIt()
        {
            var save = new JsonSave();
            save.completed.Add("level1_1");
            StartGame(save);
            GameScene.Click("TitleVM.Play");
            // With level1_1 completed, index 1 of the list plays level number 2.
            Assert.Contains("LevelsView.Click: 1 visible, 2, 3\n", GameScene.Render());
            GameScene.Click("LevelsView.Click", 1);
            Assert.Contains("Scene: HopoverScene", GameScene.Render());
            Assert.Equal(2, Settings.Instance.levelNumber);
            GameScene.Click("BoardView.Pause");
            GameScene.Click("PauseView.Levels");
            Assert.Contains("Scene: HopoverLevelsScene", GameScene.Render());
            GameScene.Click("LevelsView.Back");
            Assert.Contains("Scene: TitleScene", GameScene.Render());
        }
    }
}
