using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using Host;
using MeldeFen.M3Line.Code;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.M3Line.Code;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Token;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Line mode on data/line/line_01 (rows from the top, the bottom row y = 0 on the right):
    ///   G R Y Y G B R
    ///   P G Y R Y B Y
    ///   P R G R Y G B
    ///   R Y G H R Y Y     H: a green horizontal line bomb of level 2
    ///   P P R G R Y P
    ///   B Y R Y G X R     X: a red cross line bomb of level 1
    ///   B G P R R Y R
    /// At level 10 Hero1 (red, attack 90), Hero2 (green, 80) and Hero3 (blue, 50) play; the
    /// enemies are a regular one, a colour-weak one weak to blue and a boxer.
    /// </summary>
    public class M3LineTests
    {
        private static M3Scene Line(int level = 10, System.Action<NewPuzzleJson> edit = null)
        {
            var dir = M3LoadTests.Data("line_01", true, "data/line");
            var path = Path.Combine(dir, "line_01.json");
            var puzzle = JsonFx.Json.JsonReader.Deserialize<NewPuzzleJson>(File.ReadAllText(path));
            if (edit != null) edit(puzzle);
            File.WriteAllText(path, JsonFx.Json.JsonWriter.Serialize(puzzle));
            return M3Scene.Start(dir, 1, true, level);
        }

        private static LineControl Control(M3Scene scene)
        {
            return (LineControl)scene.Core.Control;
        }

        private static List<int> Health(M3Scene scene)
        {
            return Control(scene).Enemies.Select(e => e.Health).ToList();
        }

        /// <summary>
        /// The finger down on the first cell, moved over the others, and up on the last.
        /// </summary>
        private static void Drag(M3Scene scene, params int[] cells)
        {
            scene.Press(new RectPoint(cells[0], cells[1]));
            for (var i = 2; i + 3 < cells.Length; i += 2)
            {
                Over(scene, cells[i], cells[i + 1]);
            }
            scene.Release(new RectPoint(cells[cells.Length - 2], cells[cells.Length - 1]));
            scene.Settle();
        }

        private static void Over(M3Scene scene, int x, int y)
        {
            Engine.MousePosition = scene.Core.transform.TransformPoint(scene.Core.map[new RectPoint(x, y)]);
            Engine.Frame();
        }

        [Fact]
        public void LineModeLoadsTheEnemiesOfThePuzzleWithTheHealthOfTheLevelsPhaseAndTheHeroesThatHaveArrived()
        {
            var scene = Line(20);
            var line = Control(scene);
            Assert.True(scene.Launcher.M3LineRoot.activeSelf);
            Assert.False(scene.Launcher.M3ClassicRoot.activeSelf);
            Assert.Equal(new[] {"RegularEnemy", "ColorWeakEnemy", "BoxerEnemy"}, line.Enemies.Select(e => e.GetType().Name));
            // Level 20 is in phase 2: 1500 + 10, doubled for the colour-weak, four times for the boxer.
            Assert.Equal(new[] {1510, 3020, 6040}, Health(scene));
            Assert.Equal(TokenColor.Blue, ((ColorWeakEnemy)line.Enemies[1]).Color);
            Assert.Same(line.Enemies[0].transform.parent, M3LineUIControllerSpot());
            Assert.Equal(new[] {"Hero1", "Hero2", "Hero3", "Hero4", "Hero5"}, line.Heroes.Select(h => h.name.Replace("(Clone)", "")));
        }

        [Fact]
        public void FromLevel960OnTheLevelIsInTheLastPhaseAndItsChestsKeepThatPhasesSize()
        {
            Assert.Equal(15, GameBalance.Instance.GetPhase(959));
            Assert.Equal(16, GameBalance.Instance.GetPhase(960));
            Assert.Equal(16, GameBalance.Instance.GetPhase(2000));
            // Phase 16 gives (int)((5 + 16) * 1.5) = 31 cards a level.
            Assert.Equal(31 * 960, GameBalance.Instance.GetTotalCardsNumberOnLevel(960));
        }

        private static Transform M3LineUIControllerSpot()
        {
            return Gamelogic.Extensions.Singleton<M3LineUIController>.Instance.EnemySpot;
        }

        [Fact]
        public void ASwapPopsAndEachPoppedTokenStrikesTheEnemyInFrontWithTheAttackOfTheHeroesOfItsColour()
        {
            var scene = Line();
            var text = scene.Run(new[] {"swap", "5", "0", "6", "0"});
            Assert.Contains("Moves: 1/20", text);
            // Three reds, and Hero1 at card level 8 strikes 10 * 9 each.
            Assert.Equal(new[] {1500 - 3 * 90, 3000, 6000}, Health(scene));
        }

        [Fact]
        public void AnEnemyThatDiesPassesTheDamageLeftOnAndTheNextTakesItsColourTwice()
        {
            var scene = Line();
            var line = Control(scene);
            line.Enemies[0].Health = 1;
            // Three blues in column 5: the first strike of 50 kills the regular enemy and passes
            // 49 on; the colour-weak enemy takes the other two at 2 * 50.
            scene.Run(new[] {"swap", "6", "4", "5", "4"});
            Assert.Equal(new[] {3000 - 49 - 2 * 100, 6000}, Health(scene));
            Assert.Equal(1, scene.Core.PuzzleValues.GetValue(PuzzleTargetType.Points));
            Assert.Same(line.Enemies[0].transform.parent, M3LineUIControllerSpot());
        }

        [Fact]
        public void ALineBombFiresAlongItsLinesAsFarAsItsLevel()
        {
            var scene = Line();
            var popped = new List<RectPoint>();
            scene.Core.ColorTokenPoppedEvent += t => popped.Add(t.Point);
            scene.Run(new[] {"double", "3", "3"});
            // The blast is the first five pops: the row from x = 1 to 5, then what falls into it.
            Assert.Equal(new[] {1, 2, 3, 4, 5}, popped.Take(5).Select(p => p.X).OrderBy(x => x));
            Assert.All(popped.Take(5), p => Assert.Equal(3, p.Y));
        }

        [Fact]
        public void AMatchOfFourOfAHerosColourLeavesTheHerosLineBombAtItsBonusLevel()
        {
            var scene = Line(10, p => p.tokens.First(t => t.x == 1 && t.y == 0).color = (int)TokenColor.Red);
            scene.Run(new[] {"swap", "2", "0", "2", "1"});
            var bomb = Assert.IsType<HorLineBombToken>(scene.Core.tokens[new RectPoint(2, 0)]);
            Assert.Equal(TokenColor.Red, bomb.Color);
            // Hero1's card level 8 gives bonus level 1 + 8 / 4.
            Assert.Equal(3, bomb.Level);
        }

        [Fact]
        public void ABoardResizedInTheEditorKeepsThePuzzlesEnemies()
        {
            var scene = Line();
            scene.Click("M3UIView.PlusW");
            Assert.Equal(8, scene.Core.width);
            Assert.Equal(3, Control(scene).Enemies.Count);
        }

        [Fact]
        public void ABoxerInFrontPutsACrateOnAFreeColourTokenEveryThirdMove()
        {
            var scene = Line(10, p => p.targets[0].argsList.RemoveRange(0, 2));
            var crates = new List<int>();
            for (var move = 1; move <= 3; move++)
            {
                scene.Run(new[] {"auto", "1"});
                crates.Add(scene.Core.tokens.Values.Count(t => t["Crate"] > 0));
            }
            Assert.Equal(new[] {0, 0, 1}, crates);
            var crated = scene.Core.tokens.Values.Single(t => t["Crate"] > 0);
            Assert.False(crated.IsBomb);
        }

        [Fact]
        public void TheCarriedTokenSwapsAlongTheLineAndGoingBackUndoesTheLastStep()
        {
            var scene = Line();
            var core = scene.Core;
            var before = core.tokens.ToDictionary(t => t.Key, t => t.Value);
            scene.Press(new RectPoint(6, 0));
            Over(scene, 5, 0);
            Over(scene, 4, 0);
            Assert.Same(before[new RectPoint(6, 0)], core.tokens[new RectPoint(4, 0)]);
            Assert.Same(before[new RectPoint(4, 0)], core.tokens[new RectPoint(5, 0)]);
            Assert.Same(before[new RectPoint(5, 0)], core.tokens[new RectPoint(6, 0)]);
            Over(scene, 5, 0);
            Assert.Same(before[new RectPoint(6, 0)], core.tokens[new RectPoint(5, 0)]);
            Assert.Same(before[new RectPoint(4, 0)], core.tokens[new RectPoint(4, 0)]);
            // The carried token is put up again in front of the board.
            Assert.True(core.tokens[new RectPoint(5, 0)].transform.localPosition.z < 0);
            scene.Release(new RectPoint(5, 0));
            Assert.Contains("Moves: 1/20", scene.Settle());
        }

        [Fact]
        public void ALineThatMakesNoMatchIsUndoneStepByStepIncludingTheBombsItTurned()
        {
            // The cross bomb moved beside the horizontal one: both blast east and west.
            var scene = Line(10, p =>
            {
                var cross = p.tokens.First(t => t.name == "CrossLineBombToken");
                var right = p.tokens.First(t => t.x == 4 && t.y == 3);
                cross.x = 4; cross.y = 3;
                right.x = 5; right.y = 1;
            });
            var core = scene.Core;
            var before = core.tokens.ToDictionary(t => t.Key, t => t.Value.GetType().Name + t.Value.Color);
            scene.Press(new RectPoint(3, 3));
            Over(scene, 4, 3);
            var turned = Assert.IsType<XLineBombToken>(core.tokens[new RectPoint(4, 3)]);
            Assert.Equal(TokenColor.Red, turned.Color);
            Assert.IsType<HorLineBombToken>(core.tokens[new RectPoint(3, 3)]);
            Over(scene, 3, 2);
            scene.Release(new RectPoint(3, 2));
            var text = scene.Settle();
            Assert.Equal(before, core.tokens.ToDictionary(t => t.Key, t => t.Value.GetType().Name + t.Value.Color));
            Assert.Contains("Moves: 0/20", text);
        }
    }
}
