/*
 * Tests for single special tokens on M3PlayTests grids. Put rewrites the JSON token that a grid
 * letter placed at a point, replacing its name, colour and args, and Target adds a goal of amount
 * 1 of a type for any colour. Each test edits the puzzle through Play's callback, makes a swap and
 * checks counters, move text or the tokens left.
 */
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Xunit;
using static Game.Tests.M3PlayTests;

namespace Game.Tests
{
    /// <summary>
    /// Special tokens on the board of M3PlayTests.Three, where swapping (2,0) with (2,1) pops the
    /// reds from (0,0) to (2,0); (0,1), (1,1) and (3,0) are their neighbours.
    /// </summary>
    public class M3TokenTests
    {
        /// <summary>
        /// First throws when no token is at the point. The colour defaults to TokenColor.None, and
        /// args replace the old ones entirely, null included.
        /// </summary>
        internal static void Put(NewPuzzleJson puzzle, int x, int y, string name, JsonArgs args = null, TokenColor color = TokenColor.None)
        {
            var token = puzzle.tokens.First(t => t.x == x && t.y == y);
            token.name = name;
            token.color = (int)color;
            token.args = args;
        }

        private static void Target(NewPuzzleJson puzzle, PuzzleTargetType type)
        {
            puzzle.targets.Add(new PuzzleTarget {type = type, amount = 1, tokenColor = TokenColor.All});
        }

        [Fact]
        public void ConesNutsAndEggsBesideAPopCountTowardTheirTargets()
        {
            var scene = Play(5, 10, p =>
            {
                // The cone at (0,1) and the nut at (1,1) sit above the matched reds, and the egg
                // at (3,0) sits beside them.
                Put(p, 0, 1, "ConeToken");
                Put(p, 1, 1, "NutToken", new JsonArgs {ints = {{"NutLevel", 0}}});
                Put(p, 3, 0, "EggToken");
                Target(p, PuzzleTargetType.Cones);
                Target(p, PuzzleTargetType.Nuts);
                Target(p, PuzzleTargetType.Eggs);
            }, Three);
            // EggCounter must already be 1 before any move, with the one egg on the board.
            Assert.Equal(1, scene.Core.EggCounter);
            Swap(scene, 2, 0, 2, 1);
            var values = scene.Core.PuzzleValues;
            Assert.Equal(1, values.GetValue(PuzzleTargetType.Cones));
            Assert.Equal(1, values.GetValue(PuzzleTargetType.Nuts));
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is ConeToken || t is NutToken);
            Assert.IsType<EggToken>(scene.Core.tokens[new RectPoint(3, 0)]);
        }

        [Fact]
        public void AMovesAdditionPoppedBesideAMatchAddsItsMoves()
        {
            // Moves 3 on the token at (0,1) is expected to raise the limit from 5 to 8, while the
            // swap itself counts as move 1.
            var scene = Play(5, 10, p => Put(p, 0, 1, "MovesAdditionToken", new JsonArgs {ints = {{"Moves", 3}}}), Three);
            Assert.Contains("Moves: 1/8", Swap(scene, 2, 0, 2, 1));
        }

        [Fact]
        public void ACountdownThatReachesZeroAfterAMoveLosesTheLevel()
        {
            var scene = Play(5, 10, p =>
            {
                // Counter 1 with tFreq 0 must fail the level after the one move. After two seconds
                // of engine time, the UI state must read BombsBlow.
                Put(p, 3, 3, "CountdownToken", new JsonArgs {ints = {{"Counter", 1}}});
                p.mechanics["CountdownToken"] = new JsonMechanic {Values = {{"tFreq", 0}, {"newValue", 5}}};
            }, Three);
            var text = Swap(scene, 2, 0, 2, 1);
            Assert.True(scene.Core.PuzzleValues.IsFailed);
            UnityEngine.Engine.RunSeconds(2);
            Assert.Equal("BombsBlow", scene.UI.State);
        }

        [Fact]
        public void HoneySpreadsToOneFreeNeighbourAfterAMove()
        {
            var scene = Play(5, 10, p => Put(p, 3, 3, "HoneyToken"), Three);
            Swap(scene, 2, 0, 2, 1);
            // The one honey token must have become two after a single move.
            Assert.Equal(2, scene.Core.tokens.Values.OfType<HoneyToken>().Count());
        }

        [Fact]
        public void ARainbowSwappedWithAColourTakesEveryTokenOfThatColour()
        {
            var scene = Play(5, 10, p =>
            {
                // The rainbow at (3,3) is swapped with the purple at (2,3). The purple counter
                // must reach at least the number of purples counted beforehand, at a cost of
                // exactly one step.
                Put(p, 3, 3, "RainbowToken");
                p.targets.Add(new PuzzleTarget {type = PuzzleTargetType.CollectTokens, amount = 20, tokenColor = TokenColor.Purple});
            }, Three);
            var purples = scene.Core.tokens.Values.Count(t => t.Color == TokenColor.Purple);
            Swap(scene, 3, 3, 2, 3);
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is RainbowToken);
            Assert.True(scene.Core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, TokenColor.Purple) >= purples);
            Assert.Equal(1, scene.Core.steps);
        }

        [Fact]
        public void AGunHitBesideAPopFiresAndSpendsACharge()
        {
            var scene = Play(5, 10, p => Put(p, 0, 1, "GunToken"), Three);
            Swap(scene, 2, 0, 2, 1);
            var gun = scene.Core.tokens.Values.OfType<GunToken>().Single();
            // The gun at (0,1) sits above the match, and after one hit its charges text must read
            // 1.
            Assert.Equal("1", gun.ChargesText.text);
        }
    

        [Fact]
        public void ASmartRocketPackInAMatchFiresItsThreeRocketsAtAGoalsTokens()
        {
            var scene = Play(5, 10, p =>
            {
                // The pack replaces the red at (0,0) and is given red, so it lies in the row-0
                // match. Three seconds of engine time follow, and the blue goal must then reach at
                // least 3.
                Put(p, 0, 0, "SmartRocketPackToken", new JsonArgs {ints = {{"color", (int)TokenColor.Red}}});
                p.targets.Add(new PuzzleTarget {type = PuzzleTargetType.CollectTokens, amount = 20, tokenColor = TokenColor.Blue});
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            UnityEngine.Engine.RunSeconds(3);
            Assert.True(scene.Core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, TokenColor.Blue) >= 3);
        }
    }
}
