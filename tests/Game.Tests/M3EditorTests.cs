/*
 * Drives the match-3 level editor through the text commands of an M3Scene, the way a person would
 * use it: a test picks a tool, taps cells, presses keys or clicks bound buttons, then reads the
 * core's token and cell tables directly. Most checks are followed by undo, and sometimes redo, to
 * prove each edit left exactly one step to go back. Save followed by Restart checks that what the
 * editor writes is what gets loaded again. Do and At are thin helpers over the scene's command
 * runner and its token table.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using Host;
using MeldeFen.Match3.Code.Mechanic.CustomMechanic;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Xunit;
using static Game.Tests.M3PlayTests;

namespace Game.Tests
{
    /// <summary>
    /// The level editor on the board of M3PlayTests.Three, used as a person would: a tool in
    /// hand, taps on cells, keys, and the bound buttons and lists.
    /// </summary>
    public class M3EditorTests
    {
        /// <summary>
        /// The command is split on single spaces into the words that M3Scene.Run takes, so no
        /// argument can itself hold a space; the returned text is the scene's output, which only
        /// the auto-play test reads.
        /// </summary>
        private static string Do(M3Scene scene, string command)
        {
            return scene.Run(command.Split(' '));
        }

        /// <summary>
        /// Reads the token at a grid point straight from the core's table; a hidden cell has no
        /// entry there (see the hidden-cell test), so the callers only read visible cells.
        /// </summary>
        private static AbstractToken At(M3Scene scene, int x, int y)
        {
            return scene.Core.tokens[new RectPoint(x, y)];
        }

        [Fact]
        public void ATokenInsertedRemovedAndRecolouredIsUndoneAndRedone()
        {
            var scene = Play(5, 10, Three);
            Do(scene, "tool ConeToken");
            Do(scene, "tap 0 3");
            Assert.IsType<ConeToken>(At(scene, 0, 3));
            // Undo puts back the token the cone replaced, a blue SimpleToken, and redo brings the
            // same cone in again.
            Do(scene, "undo");
            Assert.Equal(TokenColor.Blue, Assert.IsType<SimpleToken>(At(scene, 0, 3)).Color);
            Do(scene, "redo");
            Assert.IsType<ConeToken>(At(scene, 0, 3));

            Do(scene, "tool RemoveToken");
            Do(scene, "tap 1 3");
            Assert.IsType<EmptyToken>(At(scene, 1, 3));

            Do(scene, "tool Crate");
            Do(scene, "tap 3 3");
            // After the tap and one wheel step with the crate tool in hand, the crate mechanic of
            // that token reads 2.
            Do(scene, "wheel 1");
            Assert.Equal(2, At(scene, 3, 3)["Crate"]);

            // With no tool named, the tap at 2 3 is followed by the key C, which turns that token
            // from purple to red; undo restores purple.
            Do(scene, "tool");
            Do(scene, "tap 2 3");
            Do(scene, "key C");
            Assert.Equal(TokenColor.Red, At(scene, 2, 3).Color);
            Do(scene, "undo");
            Assert.Equal(TokenColor.Purple, At(scene, 2, 3).Color);
        }

        /// <summary>
        /// A hidden cell holds no token: a token mechanic put there changes nothing, and a token
        /// put in or removed there is undone to no token again.
        /// </summary>
        [Fact]
        public void ToolsUsedOnAHiddenCellAreUndoneToNoToken()
        {
            var scene = Play(5, 10, Three);
            var p = new RectPoint(0, 3);
            Do(scene, "tool ToggleCell");
            Do(scene, "tap 0 3");
            // Each tap on the hidden cell must leave one undo step: otherwise the undo in the loop
            // would undo the toggle, show the cell again and put a token under the key.
            foreach (var tool in new[] {"Ice", "ConeToken", "RemoveToken"})
            {
                Do(scene, "tool " + tool);
                Do(scene, "tap 0 3");
                Do(scene, "undo");
                Assert.False(scene.Core.tokens.ContainsKey(p));
            }
            // The last undo reverses the toggle itself, so the cell is visible again with a
            // SimpleToken in it.
            Do(scene, "undo");
            Assert.True(scene.Core.Cells[p].IsVisible);
            Assert.IsType<SimpleToken>(At(scene, 0, 3));
        }

        [Fact]
        public void ACellToggledGivenATileClearedAndWalledIsUndoneStepByStep()
        {
            var scene = Play(5, 10, Three);
            // The cell is taken once before the edits and read after each of them, so the test
            // relies on the core keeping the same cell object through them.
            var cell = scene.Core.Cells[new RectPoint(1, 1)];
            Do(scene, "tool ToggleCell");
            Do(scene, "tap 0 3");
            Assert.False(scene.Core.Cells[new RectPoint(0, 3)].IsVisible);
            Do(scene, "undo");
            Assert.True(scene.Core.Cells[new RectPoint(0, 3)].IsVisible);

            Do(scene, "tool TileCell");
            Do(scene, "tap 1 1");
            Assert.Equal(1, cell["TileCell"]);
            Do(scene, "tool RemoveCellMechanics");
            Do(scene, "tap 1 1");
            Assert.Equal(0, cell["TileCell"]);
            Do(scene, "undo");
            Assert.Equal(1, cell["TileCell"]);

            // UpArrow puts a divider on the north side of cell 1 1, the cell last tapped; undo
            // takes the divider off again.
            Do(scene, "key UpArrow");
            Assert.True(cell.GetMechanic<CellDividersMechanic>().HasBorderWithDirection(RectPoint.North));
            Do(scene, "undo");
            Assert.False(cell.GetMechanic<CellDividersMechanic>().HasBorderWithDirection(RectPoint.North));
        }

        [Fact]
        public void TheBoardWidensByItsButtonAndTheMovesChangeThroughTheirItem()
        {
            var scene = Play(5, 10, Three);
            Do(scene, "click M3UIView.PlusW");
            // The new column x = 4 is visible, and the token at 0 0 is still red, so widening
            // keeps the tokens already placed.
            Assert.Equal(5, scene.Core.width);
            Assert.True(scene.Core.Cells[new RectPoint(4, 2)].IsVisible);
            Assert.Equal(TokenColor.Red, At(scene, 0, 0).Color);
            // The item at index 0 is selected first, then Equals raises the moves by one, to 6.
            Do(scene, "click M3UIView.UpItems 0");
            Do(scene, "key Equals");
            Assert.Equal(6, scene.Core.maxSteps);
        }

        [Fact]
        public void APuzzleSavedAndLoadedAgainGivesTheSameBoard()
        {
            // A FixedColorCell mechanic at level 1 is put on cell 2 2 through the puzzle's edit
            // function before play, so it is part of the board that gets saved.
            var fixedColour = new JsonArgs {mechArgs = {{"FixedColorCell", new Dictionary<string, int> {{"level", 1}}}}};
            var scene = Play(5, 10, p => p.cells.Add(new NewJsonCell {x = 2, y = 2, args = fixedColour}), Three);
            Do(scene, "tool ConeToken");
            Do(scene, "tap 0 3");
            Do(scene, "tool TileCell");
            Do(scene, "tap 1 1");
            // The board is rendered before Save writes it; Restart then loads it again, and the
            // render must match line for line.
            var before = scene.Render();
            Do(scene, "click M3UIView.Save");
            Do(scene, "click M3UIView.Restart");
            Assert.Equal(before, scene.Render());
            Assert.IsType<ConeToken>(At(scene, 0, 3));
            Assert.Equal(1, scene.Core.Cells[new RectPoint(2, 2)]["FixedColorCell"]);
        }

        [Fact]
        public void DirtAndATeleportPairPutInByTheirToolsAreSavedAndLoadedAgain()
        {
            var scene = Play(5, 10, Three);
            Do(scene, "tool Dirt");
            Do(scene, "tap 2 2");
            Do(scene, "tool TeleportEntry");
            Do(scene, "tap 0 3");
            Do(scene, "tool TeleportExit");
            Do(scene, "tap 3 0");
            Do(scene, "click M3UIView.Save");
            Do(scene, "click M3UIView.Restart");
            Assert.Equal(1, At(scene, 2, 2)["Dirt"]);
            // After loading, the Dirt mechanic is switched on for the board, unlike a token
            // inserted in the editor, which switches on none (see the last editor test).
            Assert.True(scene.Core.Mechanics.ContainsKey("Dirt"));
            Assert.Equal(1, scene.Core.Cells[new RectPoint(0, 3)]["TeleportEntry"]);
            Assert.Equal(1, scene.Core.Cells[new RectPoint(3, 0)]["TeleportExit"]);
        }

        /// <summary>
        /// Each goal of tokens_01 with a collectable class (all but Points and Blackies) is raised
        /// by its row and =.
        /// </summary>
        [Fact]
        public void EachTargetRowWithACollectableIsSelectedAndRaised()
        {
            var scene = M3Scene.Start(M3LoadTests.Data("tokens_01"));
            // The targets are copied with ToList so the loop stays stable while the buttons act on
            // the live list; IndexOf gives the row that is clicked.
            foreach (var target in scene.Core.targets.ToList())
            {
                var amount = target.amount;
                Do(scene, "click M3UIView.Targets " + scene.Core.targets.IndexOf(target));
                Do(scene, "key Equals");
                // For example, a collectable goal of 10 reads 11 after Equals, while a Points or
                // Blackies goal keeps its amount.
                Assert.Equal(target.Type == PuzzleTargetType.Points || target.Type == PuzzleTargetType.Blackies ? amount : amount + 1, target.amount);
            }
        }

        [Fact]
        public void ATokenInsertedInTheEditorSwitchesOnNoMechanicItDoesNotHave()
        {
            var scene = Play(5, 10, Three);
            Do(scene, "tool ConeToken");
            Do(scene, "tap 0 3");
            Assert.False(scene.Core.Mechanics.ContainsKey("Dirt"));
        }

        /// <summary>
        /// At the win the bombs left go off (and those they make), and the board refills until it
        /// is full and still.
        /// </summary>
        [Fact]
        public void AutoPlayWinsAndTheBombsLeftGoOffUntilTheBoardIsFull()
        {
            var scene = M3Scene.Start(M3LoadTests.Data("classic_01"), 3);
            // The text returned by auto must name no empty token and no bomb, and the core must
            // report every bomb cleared.
            var text = Do(scene, "auto 40");
            Assert.Equal("Win", scene.UI.State);
            Assert.True(scene.Core.PuzzleValues.AllBombsCleared);
            Assert.DoesNotContain("empty", text);
            Assert.DoesNotContain("Bomb", text);
        }
    }
}
