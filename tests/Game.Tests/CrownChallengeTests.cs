/*
 * Plays the crown challenge on match-3 levels through StartLevel and Run, which come from
 * M3GameTests via the static using. Each test checks both the rendered screen and the save written
 * to the test's folder. Progress lives in CurrentChallenge.Args.ints["won"], and the challenge's
 * end time together with lastCrownChallengeDate decides whether a new one starts.
 */
using System;
using Assets.Scripts.Domain;
using Assets.Scripts.Json;
using Host;
using View.Challenge;
using Xunit;
using static Game.Tests.M3GameTests;

namespace Game.Tests
{
    public class CrownChallengeTests
    {
        /// <summary>
        /// Reads the file on disk, so each check sees what was last saved.
        /// </summary>
        private static int Won(string dir)
        {
            return GameStartTests.SavedFile(dir).CurrentChallenge.Args.ints["won"];
        }

        [Fact]
        public void StartsAtLevels41To99TenDaysAfterTheLastAndTheTimersEndClosesIt()
        {
            var dir = StartLevel(new JsonSave {currentM3Puzzle = 45});
            Assert.Contains("CrownChallenge.Button: Won: 0 Crown_Icon 3:59:5", GameScene.Render());
            // A new challenge runs about four hours: its end is saved as lastCrownChallengeDate
            // between 3.9 and 4 hours ahead, and the timer renders from 3:59:5.
            Assert.InRange(GameStartTests.SavedFile(dir).lastCrownChallengeDate, DateTime.UtcNow.AddHours(3.9), DateTime.UtcNow.AddHours(4));
            Assert.Equal(0, Won(dir));

            // Level 30 is below the range, so no button shows and no challenge is saved.
            dir = StartLevel(new JsonSave {currentM3Puzzle = 30});
            Assert.DoesNotContain("CrownChallenge", GameScene.Render());
            Assert.Null(GameStartTests.SavedFile(dir).CurrentChallenge);

            // A challenge that ran out while the player was away closes before the level loads, so
            // its crowns give no booster, and none starts within 10 days of its end.
            var till = DateTime.UtcNow.AddDays(-5);
            // This challenge ended five days ago holding one crown. It must close on load without
            // giving BombMatch5, and its end date stays saved, which keeps a new one from
            // starting.
            dir = StartLevel(new JsonSave {currentM3Puzzle = 45, lastCrownChallengeDate = till, CurrentChallenge = new JsonChallenge {Name = "CrownChallenge", TillDate = till, Args = new JsonArgs {ints = {{"won", 1}}}}});
            Assert.DoesNotContain("CrownChallenge", GameScene.Render());
            Assert.DoesNotContain("BombMatch5:", GameScene.Render());
            Assert.Null(GameStartTests.SavedFile(dir).CurrentChallenge);
            Assert.Equal(till, GameStartTests.SavedFile(dir).lastCrownChallengeDate);
        }

        [Fact]
        public void AWinGivesACrownAndItsBoosterThenLeavingOutOfMovesWarnsBeforeItResets()
        {
            var dir = StartLevel(new JsonSave {currentM3Puzzle = 45});
            Run("click M3StartView.Click");
            Run("auto 200");
            var screen = Run("click M3VictoryView.Next");
            Assert.Contains("View: NewCrownView: Crown1 BombMatch5", screen);
            Assert.DoesNotContain("View: M3StartView", screen);
            Assert.Equal(1, Won(dir));

            // Escape closes the crown view and shows level 46's start view with the won booster.
            screen = Run("key Escape");
            Assert.DoesNotContain("NewCrownView", screen);
            Assert.Contains("M3StartView.LevelName: 46\n", screen);
            Assert.Contains("CrownChallenge.Button: Won: 1 Crown1", screen);
            Assert.Contains("BombMatch5:", screen);

            Run("click M3StartView.Click");
            Run("auto 3");
            screen = Run("click M3OutOfMovesView.Back");
            Assert.Contains("CrownChallenge.Warning: Crown1", screen);
            Assert.Contains("View: M3OutOfMovesView", screen);
            Assert.Equal(1, Won(dir));
            // The first Back only warns and keeps the crown; the second goes on to try again and
            // saves won as 0.
            screen = Run("click M3OutOfMovesView.Back");
            Assert.Contains("View: M3TryAgainView", screen);
            Assert.DoesNotContain("CrownChallenge.Warning", screen);
            Assert.Equal(0, Won(dir));
        }

        [Fact]
        public void TwoCrownsOfAChallengeUnderWayGiveTwoBoostersAndRestartResetsThem()
        {
            var till = DateTime.UtcNow.AddHours(1);
            // Two crowns with an hour left load with both boosters, BombMatch5 and Rainbow.
            var dir = StartLevel(new JsonSave {currentM3Puzzle = 45, lastCrownChallengeDate = till, CurrentChallenge = new JsonChallenge {Name = "CrownChallenge", TillDate = till, Args = new JsonArgs {ints = {{"won", 2}}}}});
            var screen = GameScene.Render();
            Assert.Contains("CrownChallenge.Button: Won: 2 Crown2 0:59:5", screen);
            Assert.Contains("BombMatch5:", screen);
            Assert.Contains("Rainbow:", screen);

            Run("click M3StartView.Click");
            Run("click M3BoardView.Pause");
            // Restarting from pause drops both boosters and saves won as 0.
            screen = Run("click PauseView.Restart");
            Assert.Contains("CrownChallenge.Button: Won: 0 Crown_Icon", screen);
            Assert.DoesNotContain("BombMatch5:", screen);
            Assert.DoesNotContain("Rainbow:", screen);
            Assert.Equal(0, Won(dir));
        }
    }
}
