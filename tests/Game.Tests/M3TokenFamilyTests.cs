/*
 * Tests for tokens that take several hits. The boards come from M3PlayTests grids, with helpers
 * from M3TokenTests and M3MechanicTests imported by using static. Big clears the three JSON tokens
 * a 2x2 token would overlap and renames the remaining corner through Put. PlayWaves places such a
 * token at (0,0) of Waves, performs the one cascading swap and returns the core for assertions.
 * Other tests put single special tokens on Three or on small custom grids and check counters,
 * texts and which tokens remain.
 */
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Xunit;
using static Game.Tests.M3MechanicTests;
using static Game.Tests.M3PlayTests;
using static Game.Tests.M3TokenTests;

namespace Game.Tests
{
    /// <summary>
    /// The special tokens that take several hits. On Waves, a 2x2 token at (0,0) is hit four times
    /// in one move: swapping (2,2) with (2,3) pops reds up column 2, then greens along row 2, blues
    /// up column 2 and purples along row 2 fall into line.
    /// </summary>
    public class M3TokenFamilyTests
    {
        private static readonly string[] Waves = {"BBPG", "GGRP", "PPGR", "RRBB", "BBGG", "PPBB", "PPRG", "GGBR", "GBRG", "GBRR"};

        /// <summary>
        /// Puts a 2x2 token at (x,y); it makes the parts on the other three cells itself.
        /// </summary>
        private static void Big(NewPuzzleJson p, int x, int y, string name, JsonArgs args = null)
        {
            // Only (x,y) itself survives the filter, because t.x+t.y > x+y is false there alone
            // within the square. For x=0 and y=0 the filter removes (1,0), (0,1) and (1,1).
            p.tokens.RemoveAll(t => t.x >= x && t.x <= x + 1 && t.y >= y && t.y <= y + 1 && t.x + t.y > x + y);
            Put(p, x, y, name, args);
        }

        private static M3Core PlayWaves(string name, JsonArgs args = null)
        {
            var scene = Play(5, 10, p => Big(p, 0, 0, name, args), Waves);
            Swap(scene, 2, 2, 2, 3);
            return scene.Core;
        }

        [Fact]
        public void ABoomBoxLosesAColourPerPopBesideItAndPoppingItsLastPopsTheBoard()
        {
            // After the one swap, neither BoomBox nor any of its parts may remain, and the red
            // counter must read exactly 10.
            var core = PlayWaves("BoomBox");
            Assert.DoesNotContain(core.tokens.Values, t => t is BoomBox || t is BoomBoxPart);
            Assert.Equal(10, core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, TokenColor.Red));
        }

        [Fact]
        public void ABagOfLeavesBurstsOnItsThirdHitIntoTreasuresUnderCovers()
        {
            // On Three, the bag at (0,1) sits just above the row-0 match and drops to level 2. On
            // Waves it must be gone, leaving four treasure cells and at least one cover of level
            // 2.
            var scene = Play(5, 10, p => Big(p, 0, 1, "BagOfLeaves"), Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(2, scene.Core.tokens.Values.OfType<BagOfLeaves>().Single().Level);
            var core = PlayWaves("BagOfLeaves");
            Assert.DoesNotContain(core.tokens.Values, t => t is BagOfLeaves);
            Assert.Equal(4, core.Cells.Values.Count(c => c["TreasureCell"] > 0));
            Assert.Contains(core.Cells.Values, c => c["CoverCell"] == 2);
        }

        [Fact]
        public void ATrayGivesABugPerPopAndGoesWithItsLast()
        {
            // bugsCount 2 on the tray. After the Waves swap, both bugs are counted and the tray
            // and its parts are gone.
            var core = PlayWaves("TrayToken", new JsonArgs {ints = {{"bugsCount", 2}}});
            Assert.Equal(2, core.PuzzleValues.GetValue(PuzzleTargetType.Bugs));
            Assert.DoesNotContain(core.tokens.Values, t => t is TrayToken || t is TrayTokenPart);
        }

        [Fact]
        public void ADuplicatorHitThreeTimesRecoloursFourSimpleTokensToItsColour()
        {
            // Rows 8 and 9 get one and two leading '#' cells, because i-7 is 1 and 2 there. Those
            // characters replace the same number of letters, so each row keeps its length.
            var rows = Waves.Select((r, i) => i < 8 ? r : new string('#', i - 7) + r.Substring(i - 7)).ToArray();
            // The duplicator is a single token at (1,1), placed without Big. After the swap, four
            // orange simple tokens must exist and its timer text must read 3.
            var scene = Play(5, 10, p => Put(p, 1, 1, "DuplicatorToken"), rows);
            Swap(scene, 2, 2, 2, 3);
            Assert.Equal(4, scene.Core.tokens.Values.Count(t => t is SimpleToken && t.Color == TokenColor.Orange));
            Assert.Equal("3", scene.Core.tokens.Values.OfType<DuplicatorToken>().Single().TimerText.text);
        }

        [Fact]
        public void ATractorFilledByPopsOfItsColourClearsItsLine()
        {
            var scene = Play(5, 10, p =>
            {
                // The red tractor at (3,3), with rotation 2 and maxValue 3, faces the three reds
                // of the row-0 match. The cone at (3,1) must count once, and the tractor must be
                // gone.
                Put(p, 3, 3, "ColoredTractorToken", new JsonArgs {ints = {{"color", (int)TokenColor.Red}, {"rotation", 2}, {"maxValue", 3}}});
                Put(p, 3, 1, "ConeToken");
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.Cones));
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is ColoredTractorToken);
        }

        [Fact]
        public void AJamJarTakesTheColourOfAPopBesideItAndGoesWithAPopOfThatColour()
        {
            // On this six-wide grid the jar replaces the blue at (3,0), right beside the red
            // match. The second swap, (4,2) with (5,2), must remove the jar and count one JamJar.
            var scene = Play(5, 10, p => Put(p, 3, 0, "JamJarToken"), "BGPBGP", "GPBGBR", "PBRPRG", "RRGBRB");
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(TokenColor.Red, scene.Core.tokens.Values.OfType<JamJarToken>().Single().Color);
            Swap(scene, 4, 2, 5, 2);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.JamJar));
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is JamJarToken);
        }

        [Fact]
        public void AnIceCubeCrackedByABombGoesWithTheNextPopBesideIt()
        {
            var scene = Play(5, 10, p =>
            {
                // Only the double command on the bomb at (1,0) runs. The cube above it at (1,1)
                // must be counted and removed within that one command.
                Put(p, 1, 1, "IceCubeToken");
                Put(p, 1, 0, "BombMatch4");
            }, "BGPBG", "GPBGP", "PBRGB", "GBGRR");
            scene.Run(new[] {"double", "1", "0"});
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.IceCubes));
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is IceCubeToken);
        }

        [Fact]
        public void BarrelsBesideAPopAddToTheirCollectablesAndGoWithTheirLastHit()
        {
            var scene = Play(5, 10, p =>
            {
                // The coins barrel with bugsCount 2 and the crystal with bugsCount 1 sit above the
                // match. One hit adds one to each collectable, leaves the barrel at 1/2, and
                // removes the crystal.
                Put(p, 0, 1, "CoinsBarrelToken", new JsonArgs {ints = {{"bugsCount", 2}}});
                Put(p, 1, 1, "CrystalTreasureToken", new JsonArgs {ints = {{"bugsCount", 1}}});
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(1, scene.Core.Collectables["coins"]);
            Assert.Equal(1, scene.Core.Collectables["crystal"]);
            Assert.Equal("1/2", scene.Core.tokens.Values.OfType<CoinsBarrelToken>().Single().CountText.text);
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t is CrystalTreasureToken);
        }

        [Fact]
        public void ABugsJarBesideAPopSendsABugToTheGoal()
        {
            var scene = Play(5, 10, p => Put(p, 0, 1, "BugsJarToken", new JsonArgs {ints = {{"bugsCount", 2}}}), Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.Bugs));
            Assert.Equal("1/2", scene.Core.tokens.Values.OfType<BugsJarToken>().Single().CountText.text);
        }

        [Fact]
        public void ADogGivenATreatWalksThePathAndTakesTheBone()
        {
            var scene = Play(5, 10, p =>
            {
                // Path cells at (1,3) and (2,3) run from the dog to the bone. The red treat at
                // (0,0) joins the match, and afterwards the dog must stand at (2,3), one DogBone
                // must be counted, and the board must hold 16 tokens.
                Cell(p, 1, 3, "PathCell", Level(1));
                Cell(p, 2, 3, "PathCell", Level(1));
                Put(p, 1, 3, "DogToken");
                Put(p, 2, 3, "DogBoneToken");
                Put(p, 0, 0, "DogTreatToken", null, TokenColor.Red);
            }, Three);
            Swap(scene, 2, 0, 2, 1);
            Assert.IsType<DogToken>(scene.Core.tokens[new RectPoint(2, 3)]);
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.DogBone));
            Assert.Equal(16, scene.Core.tokens.Count);
        }
    }
}
