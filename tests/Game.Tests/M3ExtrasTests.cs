/*
 * Plays the extras around a match-3 level, starting from the level's start view: the pickaxe, the
 * daily box, a bought booster and a life restored by a video. Each test starts the game on a
 * JsonSave through M3GameTests.StartLevel, runs text commands, and then checks both the rendered
 * screen and the save file on disk, so coin spending is checked as written. Some tests change the
 * in-memory save through StateHolder to set up the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain;
using Gamelogic.Grids;
using Host;
using State;
using Xunit;

namespace Game.Tests
{
    public class M3ExtrasTests
    {
        [Fact]
        public void APickaxePopsTheTappedCellAndWithNoneLeftOneIsBoughtForCoins()
        {
            var dir = M3GameTests.StartLevel(new JsonSave {pickaxes = 1, coins = 50});
            M3GameTests.Run("click M3StartView.Click");
            Assert.Contains("View: M3ChooseCellView", M3GameTests.Run("click M3BoardView.Pickaxe"));
            var cell = new RectPoint(3, 3);
            // The token is held before the tap; NotSame then proves that the tapped cell holds a
            // new token.
            var token = GameScene.Board.Core.tokens[cell];
            var screen = M3GameTests.Run("tap 3 3");
            Assert.NotSame(token, GameScene.Board.Core.tokens[cell]);
            Assert.DoesNotContain("View: M3ChooseCellView", screen);
            Assert.Contains("M3BoardView.PickaxeCount: 0", screen);
            // The pickaxe spends no move: the steps stay at 0/25.
            Assert.Contains("M3BoardView.Steps: 0/25", screen);
            Assert.Equal(0, GameStartTests.SavedFile(dir).pickaxes);

            Assert.Contains("View: M3OutOfPickaxesView", M3GameTests.Run("click M3BoardView.Pickaxe"));
            // Fifty coins do not buy a pickaxe, and the save keeps 50 coins and 0 pickaxes.
            Assert.Contains("MessageView.Text: not_enough_coins", M3GameTests.Run("click M3OutOfPickaxesView.Click"));
            Assert.Equal(50, GameStartTests.SavedFile(dir).coins);
            Assert.Equal(0, GameStartTests.SavedFile(dir).pickaxes);

            M3GameTests.Run("click MessageView.Click");
            // Coins are raised in memory only; the buy then takes all 100 and gives one pickaxe,
            // so the price is 100.
            StateHolder.Instance.Save.coins = 100;
            screen = M3GameTests.Run("click M3OutOfPickaxesView.Click");
            Assert.DoesNotContain("View: M3OutOfPickaxesView", screen);
            Assert.Contains("M3BoardView.PickaxeCount: 1", screen);
            Assert.Equal(0, GameStartTests.SavedFile(dir).coins);
        }

        [Fact]
        public void TheDailyBoxCollectsOneProductOnTheSecondTapAndIsOfferedOnceADay()
        {
            var dir = M3GameTests.StartLevel(new JsonSave());
            // On a fresh save the daily box button is not hidden.
            Assert.DoesNotContain("M3StartView.OpenDSLView: hidden", GameScene.Render());
            M3GameTests.Run("click M3StartView.OpenDSLView");
            M3GameTests.Run("press 1,1");
            // The first press writes today's UTC date as the last daily date, and Back leaves the
            // daily view open.
            Assert.Equal(DateTime.UtcNow.Date, GameStartTests.SavedFile(dir).lastDLSDate.Date);
            Assert.Contains("View: M3DSLView", M3GameTests.Run("click M3DSLView.Back"));

            M3GameTests.Run("press 1,1");
            var save = GameStartTests.SavedFile(dir);
            // The second press must have given something: coins, hints, pickaxes, any booster, or
            // unlimited lives.
            Assert.True(save.coins + save.hints + save.pickaxes + save.Boosters.Values.Sum() > 0 || save.UnlimitedLivesSecondsLeft() > 0);
            var screen = M3GameTests.Run("click M3DSLView.Back");
            Assert.DoesNotContain("View: M3DSLView", screen);
            // With today's date saved, the button is hidden after Back.
            Assert.Contains("M3StartView.OpenDSLView: hidden", screen);
        }

        [Fact]
        public void ATickedBoosterGoesOnTheBoardAtTheStartAndOneWithNoneLeftIsBought()
        {
            var dir = M3GameTests.StartLevel(new JsonSave {coins = 100, Boosters = new Dictionary<string, int> {{"Bombs", 1}}});
            // Index 1 is a booster with none left, so its click opens the purchase view.
            Assert.Contains("View: M3BoosterPurchaseView", M3GameTests.Run("click M3StartView.Boosters 1"));
            var screen = M3GameTests.Run("click M3BoosterPurchaseView.Click");
            Assert.DoesNotContain("View: M3BoosterPurchaseView", screen);
            // The buy takes all 100 coins and gives one Rainbow.
            Assert.Contains("M3StartView.Boosters: Bombs 1, Rainbow 1, RainbowBomb 0", screen);
            Assert.Equal(0, GameStartTests.SavedFile(dir).coins);

            Assert.Contains("Bombs 1 visible", M3GameTests.Run("click M3StartView.Boosters 0"));
            // The ticked Bombs booster puts a BombMatch4 on the board at the start and is spent,
            // to 0; the Rainbow, not ticked, stays at 1.
            Assert.Contains("BombMatch4", M3GameTests.Run("click M3StartView.Click"));
            Assert.Equal(0, GameStartTests.SavedFile(dir).Boosters["Bombs"]);
            Assert.Equal(1, GameStartTests.SavedFile(dir).Boosters["Rainbow"]);
        }

        [Fact]
        public void WithNoLifeLeftAWatchedVideoGivesOneAndTheLevelStarts()
        {
            var dir = M3GameTests.StartLevel(new JsonSave {lives = 0});
            // With no life, the start button is hidden.
            Assert.Contains("M3StartView.Click: hidden", GameScene.Render());
            Assert.Contains("View: M3OutOfLivesView", M3GameTests.Run("click M3StartView.AddLives"));
            M3GameTests.Run("click M3OutOfLivesView.Back");

            // The watched video gives one life in the save, hides its own button and lets the
            // level start.
            var screen = M3GameTests.Run("click M3StartView.RestoreLife");
            Assert.Contains("M3StartView.RestoreLife: hidden", screen);
            Assert.Equal(1, GameStartTests.SavedFile(dir).lives);
            Assert.Contains("View: M3BoardView", M3GameTests.Run("click M3StartView.Click"));
        }
    }
}
