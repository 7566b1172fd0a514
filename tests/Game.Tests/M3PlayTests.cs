/*
 * Builds puzzles in memory from text rows, writes them as test.json together with settings that
 * name that puzzle into the persistent data folder, and starts the host scene there. The other
 * test classes reuse Play and Swap through using static. The Play overloads without a seed pass
 * through to the one that takes a seed, with seed 1. Tests then drive the scene with text commands
 * through Run or Swap, or call core methods directly, and check tokens, step counts, target values
 * and the returned text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using Host;
using MeldeFen.Match3.Code.Standalone;
using MeldeFen.Match3.Token;
using Xunit;

namespace Game.Tests
{
    public class M3PlayTests
    {
        /// <summary>
        /// Only these four letters map to colours. Any letter other than '.', '#' and 'C' makes
        /// Colors[c] throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<char, TokenColor> Colors = new Dictionary<char, TokenColor>
        {
            {'R', TokenColor.Red}, {'G', TokenColor.Green}, {'B', TokenColor.Blue}, {'P', TokenColor.Purple}
        };

        /// <summary>
        /// Starts the host's scene on a puzzle drawn as rows from the top: a letter is a simple
        /// token of that colour, '.' a hole, '#' a hidden cell, 'C' a red token in a chain.
        /// </summary>
        public static M3Scene Play(int steps, int redTarget, params string[] rows)
        {
            return Play(steps, redTarget, null, rows);
        }

        public static M3Scene Play(int steps, int redTarget, System.Action<NewPuzzleJson> edit, params string[] rows)
        {
            return Play(1, steps, redTarget, edit, rows);
        }

        public static M3Scene Play(int seed, int steps, int redTarget, System.Action<NewPuzzleJson> edit, params string[] rows)
        {
            // Width is taken from the first row only. colors is fixed at 4, and every puzzle gets
            // a red collect target of redTarget.
            var puzzle = new NewPuzzleJson {width = rows[0].Length, height = rows.Length, steps = steps, colors = 4};
            puzzle.targets.Add(new PuzzleTarget {type = PuzzleTargetType.CollectTokens, tokenColor = TokenColor.Red, amount = redTarget});
            for (var row = 0; row < rows.Length; row++)
            for (var x = 0; x < rows[row].Length; x++)
            {
                // Rows are listed from the top while y counts up from the bottom. With four rows,
                // row 0 becomes y=3 and row 3 becomes y=0.
                var y = rows.Length - 1 - row;
                var c = rows[row][x];
                if (c == '.') puzzle.emptyCells.Add(new NewJsonCell {x = x, y = y});
                else if (c == '#') puzzle.cells.Add(new NewJsonCell {x = x, y = y, args = new JsonArgs {flags = {{"hidden", true}}}});
                else puzzle.tokens.Add(new JsonToken {x = x, y = y, name = "SimpleToken", color = (int)(c == 'C' ? TokenColor.Red : Colors[c]),
                    args = c == 'C' ? new JsonArgs {ints = {{"FixatorLevel", 1}}} : null});
            }
            // The edit runs after the grid is filled, so it can rename, recolour or remove the
            // tokens the rows placed.
            if (edit != null) edit(puzzle);
            var dir = NewFileUtils.persistentDataPath;
            // The fixed file names mean each call overwrites the previous puzzle and settings in
            // the shared folder.
            File.WriteAllText(Path.Combine(dir, "test.json"), JsonFx.Json.JsonWriter.Serialize(puzzle));
            File.WriteAllText(Path.Combine(dir, "standalone-settings.json"),
                JsonFx.Json.JsonWriter.Serialize(new StandaloneSettings {PuzzleName = "test", LoadColors = true}));
            return M3Scene.Start(dir, seed);
        }

        /// <summary>
        /// In Three, swapping (2,0) with (2,1) completes reds at (0,0) to (2,0). Four differs only
        /// by a red at (3,0), so the same swap makes four in a row.
        /// </summary>
        public static readonly string[] Three = {"BGPB", "GPBG", "PBRP", "RRGB"};
        private static readonly string[] Four = {"BGPB", "GPBG", "PBRP", "RRGR"};

        public static string Swap(M3Scene scene, int x1, int y1, int x2, int y2)
        {
            // Run takes the command as separate words, with coordinates as strings, and returns
            // the rendered text.
            return scene.Run(new[] {"swap", x1.ToString(), y1.ToString(), x2.ToString(), y2.ToString()});
        }

        [Fact]
        public void ASwapThatLinesUpThreeRemovesThemRefillsFromTheTopAndCountsTheMoveAndTarget()
        {
            var scene = Play(5, 10, Three);
            var core = scene.Core;
            // The copy records which object sat where. After the bottom row pops, the token that
            // was at (0,1) is found at (0,0) and the one at (0,3) at (0,2), each one row lower.
            // The board is full again with 16 tokens.
            var before = core.tokens.ToDictionary(t => t.Key, t => t.Value);
            var text = Swap(scene, 2, 0, 2, 1);
            Assert.Same(before[new RectPoint(0, 1)], core.tokens[new RectPoint(0, 0)]);
            Assert.Same(before[new RectPoint(0, 3)], core.tokens[new RectPoint(0, 2)]);
            Assert.Equal(16, core.tokens.Count);
            // The check accepts more than the three matched reds.
            Assert.True(core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, TokenColor.Red) >= 3);
            Assert.Contains("Moves: 1/5", text);
        }

        [Fact]
        public void ASwapThatLinesUpNothingIsUndoneAndCostsNoMove()
        {
            var scene = Play(5, 10, Three);
            var before = scene.Core.tokens.ToDictionary(t => t.Key, t => t.Value);
            // After swapping (0,3) with (1,3), column 0 reads G,G,P from the top and nothing lines
            // up. The map must equal the copy and steps must stay 0.
            var text = Swap(scene, 0, 3, 1, 3);
            Assert.Equal(before, scene.Core.tokens);
            Assert.Equal(0, scene.Core.steps);
            Assert.Contains("Moves: 0/5", text);
        }

        [Fact]
        public void FourInALineLeaveABombThatADoubleTapFires()
        {
            var scene = Play(5, 10, Four);
            Swap(scene, 2, 0, 2, 1);
            Assert.IsType<BombMatch4>(scene.Core.tokens[new RectPoint(2, 0)]);
            // The double command on the bomb's point fires it, and it counts as the second move.
            var text = scene.Run(new[] {"double", "2", "0"});
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is BombMatch4);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.BombsMatch4));
            Assert.Contains("Moves: 2/5", text);
        }

        [Fact]
        public void MeetingTheTargetsWins()
        {
            // A red target of 3 is met by the three reds of the first swap.
            var scene = Play(5, 3, Three);
            var text = Swap(scene, 2, 0, 2, 1);
            Assert.True(scene.Core.PuzzleValues.IsComplete);
            Assert.Contains("Win", text);
        }

        [Fact]
        public void RunningOutOfMovesTakesTheOutOfMovesPathAndRefusesMoreSwaps()
        {
            // Only one step is allowed, so the first swap uses it up and fails the level. A later
            // swap of (0,3) with (0,2) must then leave every token where it was.
            var scene = Play(1, 10, Three);
            Assert.Contains("OutOfMoves", Swap(scene, 2, 0, 2, 1));
            Assert.True(scene.Core.PuzzleValues.IsFailed);
            var before = scene.Core.tokens.ToDictionary(t => t.Key, t => t.Value);
            Swap(scene, 0, 3, 0, 2);
            Assert.Equal(before, scene.Core.tokens);
        }

        [Fact]
        public void AChainedTokenAndAPointOutsideATutorialsAllowedOnesCannotBeSwapped()
        {
            // 'C' puts a chained red at (2,1), the very token the swap needs, so no step is taken.
            var scene = Play(5, 10, "BGPB", "GPBG", "PBCP", "RRGB");
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(0, scene.Core.steps);

            scene = Play(5, 10, Three);
            // Second case: allowChecks is false and only (0,0) is in AllowedPoints, and the swap
            // at (2,0)-(2,1) must still take no step.
            scene.Core.allowChecks = false;
            scene.Core.AllowedPoints.Add(new RectPoint(0, 0));
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(0, scene.Core.steps);
        }

        [Fact]
        public void ABoardWithNoMoveIsShuffledUntilItHasOne()
        {
            // After start the board must have a possible move (ScanFor2 is not null), no ready
            // match, and the same nine colours in some order.
            var scene = Play(5, 10, "RGB", "GBR", "BRG");
            var colors = scene.Core.tokens.Values.Select(t => t.Color).OrderBy(c => c);
            Assert.NotNull(scene.Core.Scanner.ScanFor2());
            Assert.Empty(scene.Core.Scanner.FindMatches());
            Assert.Equal(new[] {"RGB", "GBR", "BRG"}.SelectMany(r => r).Select(c => Colors[c]).OrderBy(c => c), colors);
        }

        [Fact]
        public void EachBombBlastsItsShape()
        {
            var scene = Play(5, 10, Three);
            var center = new RectPoint(1, 1);
            // These are the expected victim counts for each bomb type placed at (1,1). Each round
            // removes the token at (1,1) before it adds the next bomb.
            var sizes = new Dictionary<string, int> {{"BombMatch4", 5}, {"BombMatch5", 21}, {"BombMatch6", 37}, {"BombMatch7", 69}};
            foreach (var size in sizes)
            {
                scene.Core.RemoveByPoint(center);
                var bomb = scene.Core.AddByPoint(center, Gamelogic.Extensions.Singleton<M3Prefabs>.Instance.GetTokenByName(size.Key));
                Assert.Equal(size.Value, bomb.SelectVictims().Count);
            }
        }
    }
}
