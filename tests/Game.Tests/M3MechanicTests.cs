/*
 * Xunit tests for cell and token mechanics. Each board is built by M3PlayTests.Play from a letter
 * grid, plus an edit callback that writes mechanic entries into the puzzle JSON before the JSON is
 * saved and loaded. Cell finds or adds a JSON cell at a point and stores a named dictionary of
 * values in its args. Token sets an int level in the args of a token that the grid already placed,
 * and Level builds the common single-entry level dictionary. Most tests then perform one swap
 * through Swap and check levels, token identities or target counters on the resulting core.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.CustomMechanic;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Xunit;
using static Game.Tests.M3PlayTests;

namespace Game.Tests
{
    /// <summary>
    /// The level features on the board of M3PlayTests.Three, where swapping (2,0) with (2,1)
    /// lines up the reds of the bottom row from (0,0) to (2,0).
    /// </summary>
    public class M3MechanicTests
    {
        /// <summary>
        /// Only '#' makes the grid create a JSON cell, so any other point gets a new cell with
        /// fresh args here. A second call for the same point reuses that cell, which lets one cell
        /// carry several mechanics, as (0,0) carries TreasureCell and CoverCell below. A repeated
        /// key replaces the earlier values.
        /// </summary>
        internal static void Cell(NewPuzzleJson puzzle, int x, int y, string key, Dictionary<string, int> values)
        {
            var cell = puzzle.cells.FirstOrDefault(c => c.x == x && c.y == y);
            if (cell == null) puzzle.cells.Add(cell = new NewJsonCell {x = x, y = y, args = new JsonArgs()});
            cell.args.mechArgs[key] = values;
        }

        /// <summary>
        /// First throws if no token sits at the point, so this cannot target a hole or a hidden
        /// cell. Play leaves args null on plain letters, which is why the ?? guard creates them.
        /// </summary>
        private static void Token(NewPuzzleJson puzzle, int x, int y, string key, int level)
        {
            var token = puzzle.tokens.First(t => t.x == x && t.y == y);
            token.args = token.args ?? new JsonArgs();
            token.args.ints[key] = level;
        }

        internal static Dictionary<string, int> Level(int level)
        {
            return new Dictionary<string, int> {{"level", level}};
        }

        [Fact]
        public void AHitPeelsOneLayerOfIceChainSnowOrCrateAndTheTokenStaysUntilTheLastGoes()
        {
            var scene = Play(5, 10, p =>
            {
                // Ice level 2 on (0,0) and fixator level 1 on (1,0) lie inside the row-0 match.
                // The crate on (0,1) and the snow on (3,0) are neighbours of that match.
                Token(p, 0, 0, "IceLevel", 2);
                Token(p, 1, 0, "FixatorLevel", 1);
                Token(p, 0, 1, "CrateLevel", 1);
                Token(p, 3, 0, "SnowLevel", 1);
                p.targets.Add(new PuzzleTarget {type = PuzzleTargetType.Crates, amount = 1, tokenColor = TokenColor.All});
            }, Three);
            // A copy of the map is taken before the swap so that Assert.Same can show the covered
            // tokens stayed in place rather than being removed and refilled.
            var before = scene.Core.tokens.ToDictionary(t => t.Key, t => t.Value);
            Swap(scene, 2, 0, 2, 1);
            var core = scene.Core;
            Assert.Same(before[new RectPoint(0, 0)], core.tokens[new RectPoint(0, 0)]);
            // One hit takes ice from 2 to 1 and fixator from 1 to 0. The crate and the snow next
            // to the match each reach 0, and the cleared crate counts once toward the Crates
            // target.
            Assert.Equal(1, core.tokens[new RectPoint(0, 0)]["Ice"]);
            Assert.Same(before[new RectPoint(1, 0)], core.tokens[new RectPoint(1, 0)]);
            Assert.Equal(0, core.tokens[new RectPoint(1, 0)]["Fixator"]);
            Assert.Equal(0, core.tokens[new RectPoint(0, 1)]["Crate"]);
            Assert.Equal(0, core.tokens[new RectPoint(3, 0)]["Snow"]);
            Assert.Equal(1, core.PuzzleValues.GetValue(PuzzleTargetType.Crates));
        }

        [Fact]
        public void TilesCountWhenHitAndCarpetSpreadsFromACarpetCellOverThePoppedCells()
        {
            var scene = Play(5, 10, p =>
            {
                // The tiles go exactly on the three matched points (0,0), (1,0) and (2,0), so a
                // single swap meets the tile target of 3.
                for (var x = 0; x < 3; x++) Cell(p, x, 0, "TileCell", Level(1));
                // Carpet starts only on (0,0). Afterwards it is expected on (2,0) as well, and the
                // Carpet counter reads 3, one for each matched cell.
                Cell(p, 0, 0, "Carpet", Level(1));
                p.targets.Add(new PuzzleTarget {type = PuzzleTargetType.Tiles, amount = 3, tokenColor = TokenColor.All});
                p.targets.Add(new PuzzleTarget {type = PuzzleTargetType.Carpet, amount = 5, tokenColor = TokenColor.All});
            }, Three);
            var text = Swap(scene, 2, 0, 2, 1);
            Assert.Contains("Target: Tiles All 3/3 done", text);
            Assert.Equal(1, scene.Core.Cells[new RectPoint(2, 0)]["Carpet"]);
            Assert.Equal(3, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.Carpet));
        }

        [Fact]
        public void AGeneratorDropsItsTokenAtTheRateTheLevelGives()
        {
            var scene = Play(5, 10, p =>
            {
                // The generator sits at (0,3), the top of column 0. With tFreq 1 for
                // BombMatch4Generator, the token it drops there must be a BombMatch4, while the
                // top of column 1 refills with a SimpleToken.
                Cell(p, 0, 3, "Generator", new Dictionary<string, int> {{"level", 1}, {"teleportNumber", 1}});
                p.mechanics["BombMatch4Generator"] = new JsonMechanic {Values = new Dictionary<string, int> {{"tFreq", 1}}};
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.IsType<BombMatch4>(scene.Core.tokens[new RectPoint(0, 3)]);
            Assert.IsType<SimpleToken>(scene.Core.tokens[new RectPoint(1, 3)]);
        }

        [Fact]
        public void ATeleportPassesTokensFromItsEntryToItsExitPastAHiddenCell()
        {
            var scene = Play(5, 10, p =>
            {
                // Entry (2,3) and exit (2,1) share teleportNumber 2, and the hidden cell (2,2)
                // from the grid's '#' lies between them.
                Cell(p, 2, 3, "TeleportEntry", new Dictionary<string, int> {{"level", 1}, {"teleportNumber", 2}});
                Cell(p, 2, 1, "TeleportExit", new Dictionary<string, int> {{"level", 1}, {"teleportNumber", 2}});
            }, "BGPB", "GP#G", "PBRP", "RRGB");
            var entryToken = scene.Core.tokens[new RectPoint(2, 3)];
            // Press on (2,0) then Release on (2,1) makes the same swap as Swap, but the test
            // advances the engine itself. The loop runs up to 120 frames and stops as soon as the
            // token that began at the entry is found at the exit. TryGetValue sets atExit to null
            // while the exit is empty.
            scene.Press(new RectPoint(2, 0));
            scene.Release(new RectPoint(2, 1));
            AbstractToken atExit = null;
            for (var frame = 0; frame < 120 && atExit != entryToken; frame++)
            {
                UnityEngine.Engine.Frame();
                scene.Core.tokens.TryGetValue(new RectPoint(2, 1), out atExit);
            }
            Assert.Same(entryToken, atExit);
        }

        [Fact]
        public void ADividerBlocksTheFallAndAWoodenOneBreaksUnderAPop()
        {
            var scene = Play(5, 10, p =>
            {
                // Both cells get border_0, and (1,0) also gets lifeOf_0 0. After the row-0 pop,
                // the token above (0,0) must not have moved, (0,0) must keep its north border, and
                // the border of (1,0) must be gone.
                Cell(p, 0, 0, "CellDividers", new Dictionary<string, int> {{"border_0", 0}});
                Cell(p, 1, 0, "CellDividers", new Dictionary<string, int> {{"border_0", 0}, {"lifeOf_0", 0}});
            }, Three);
            var above = scene.Core.tokens[new RectPoint(0, 1)];
            Swap(scene, 2, 0, 2, 1);
            Assert.Same(above, scene.Core.tokens[new RectPoint(0, 1)]);
            Assert.True(scene.Core.Cells[new RectPoint(0, 0)].GetMechanic<CellDividersMechanic>().HasBorderWithDirection(RectPoint.North));
            Assert.False(scene.Core.Cells[new RectPoint(1, 0)].GetMechanic<CellDividersMechanic>().HasBorderWithDirection(RectPoint.North));
        }

        [Fact]
        public void ATopCoverOpensAfterItsPopsOfItsColour()
        {
            // The cover is placed at (2,2), yet the test expects (3,3) to carry it too before the
            // swap. Its target0 asks for 3 red pops, which the row-0 match supplies, so both
            // points must read 0 afterwards.
            var scene = Play(5, 10, p => Cell(p, 2, 2, "TopCoverCell", new Dictionary<string, int>
            {
                {"level", 1}, {"width", 1}, {"height", 1}, {"target0_color", (int)TokenColor.Red}, {"target0_value", 3}
            }), Three);
            Assert.Equal(1, scene.Core.Cells[new RectPoint(3, 3)]["TopCoverCell"]);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(0, scene.Core.Cells[new RectPoint(2, 2)]["TopCoverCell"]);
            Assert.Equal(0, scene.Core.Cells[new RectPoint(3, 3)]["TopCoverCell"]);
        }

        [Fact]
        public void ATreasureIsFoundWhenTheLastCoverOverItGoes()
        {
            var scene = Play(5, 10, p =>
            {
                // (0,0) has a treasure under a cover and (1,0) has a second cover. The match hits
                // both, and the Treasures counter is expected to read 1.
                Cell(p, 0, 0, "TreasureCell", new Dictionary<string, int> {{"level", 1}, {"direction", 1}});
                Cell(p, 0, 0, "CoverCell", Level(1));
                Cell(p, 1, 0, "CoverCell", Level(1));
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.Treasures));
        }

        [Fact]
        public void DirtComesOnlyOnNewTokensOfTheCollectColour()
        {
            // This uses the seeded overload with seed 2 and a Dirt freq of 1000. Dirt must show up
            // on new tokens, and each dirty token must be red, the colour of the collect target
            // that Play adds.
            var scene = Play(2, 5, 10, p => p.mechanics["Dirt"] = new JsonMechanic {Values = new Dictionary<string, int> {{"freq", 1000}}}, Three);
            Swap(scene, 2, 0, 2, 1);
            var dirty = scene.Core.tokens.Values.Where(t => t["Dirt"] > 0).ToList();
            Assert.NotEmpty(dirty);
            Assert.All(dirty, t => Assert.Equal(TokenColor.Red, t.Color));
        }
    }
}
