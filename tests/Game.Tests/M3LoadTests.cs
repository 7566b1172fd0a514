/*
 * Xunit tests that start the host scene from puzzle files on disk and check the loaded core and
 * its rendered text. Data copies every file of a repository folder into the persistent data path
 * and writes a settings file that names the puzzle and says whether colours load; M3Scene.Start
 * then reads that folder. Puzzle deserializes the same puzzle JSON through FileUtils_M3Core, so
 * each test can compare the board with the file. Each test calls Data before Puzzle.
 */
using System.IO;
using System.Linq;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Json;
using Gamelogic.Grids;
using Host;
using MeldeFen.Match3.Code.Standalone;
using MeldeFen.Match3.Token;
using Xunit;

namespace Game.Tests
{
    public class M3LoadTests
    {
        /// <summary>
        /// The shipped data copied to the persistent folder (which the program finds once per
        /// run), with settings that name this puzzle.
        /// </summary>
        public static string Data(string puzzle, bool loadColors = true, string folder = "data")
        {
            // Every test writes into this one shared folder. The overwrite flag on File.Copy lets
            // repeated calls replace files that an earlier test left there, where a plain copy
            // would throw.
            var dir = NewFileUtils.persistentDataPath;
            foreach (var file in Directory.GetFiles(Path.Combine(M3Scene.RepoRoot(), folder)))
                System.IO.File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            // PuzzleName is the bare file name, the same string that Puzzle appends ".json" to.
            var settings = new StandaloneSettings {PuzzleName = puzzle, LoadColors = loadColors};
            File.WriteAllText(Path.Combine(dir, "standalone-settings.json"), JsonFx.Json.JsonWriter.Serialize(settings));
            return dir;
        }

        private static NewPuzzleJson Puzzle(string puzzle)
        {
            return FileUtils_M3Core.LoadAndDeserialize<NewPuzzleJson>(puzzle + ".json");
        }

        [Fact]
        public void TheLauncherLoadsTheNamedPuzzleWithItsColoursMovesAndTargets()
        {
            var scene = M3Scene.Start(Data("classic_01"));
            var json = Puzzle("classic_01");
            // The test expects one token per board point for classic_01. For example, a 9x9 file
            // would have to give 81 tokens.
            Assert.Equal(json.width * json.height, scene.Core.tokens.Count);
            foreach (var t in json.tokens)
                Assert.Equal((TokenColor)t.color, scene.Core.tokens[new RectPoint(t.x, t.y)].Color);
            // Render returns the board and status as text. The asserted strings pin the move
            // counter at 0 of 20 and both collect targets at zero.
            var text = scene.Render();
            Assert.Contains("Moves: 0/20", text);
            Assert.Contains("Target: CollectTokens Red 0/10", text);
            Assert.Contains("Target: CollectTokens Blue 0/8", text);
        }

        [Fact]
        public void HolesHaveNoCellHiddenCellsStayUnshownAndCoversAndTilesComeFromTheFile()
        {
            var scene = M3Scene.Start(Data("mechanics_01"));
            var core = scene.Core;
            // (0,0) has no entry in Cells, yet IsNoCellOrHidden still reports true for it. That
            // check therefore covers points with no cell as well as hidden ones.
            Assert.False(core.Cells.ContainsKey(new RectPoint(0, 0)));
            Assert.True(core.IsNoCellOrHidden(new RectPoint(0, 0)));
            Assert.False(core.Cells[new RectPoint(2, 2)].IsVisible);
            Assert.Null(core.Cells[new RectPoint(2, 2)].Token);
            // Indexing a token or a cell by a mechanic name yields an int level, and these numbers
            // must match what mechanics_01 holds.
            Assert.Equal(2, core.tokens[new RectPoint(1, 1)]["Ice"]);
            Assert.Equal(1, core.tokens[new RectPoint(2, 1)]["Fixator"]);
            Assert.True(core.tokens[new RectPoint(2, 1)].IsFixed);
            Assert.Equal(2, core.tokens[new RectPoint(1, 3)]["Snow"]);
            Assert.Equal(2, core.Cells[new RectPoint(2, 0)]["TileCell"]);
            Assert.Contains("-- Simple:Red/Tile1 Simple:Red/Tile2", scene.Render());
        }

        [Fact]
        public void WithNoPuzzleLoadedTheBoardCommandsShowTheEmptyBoard()
        {
            // With a name that matches no puzzle, the map is expected to stay null. A swap command
            // must then return the same text as a plain Render.
            var scene = M3Scene.Start(Data("missing"));
            Assert.Null(scene.Core.map);
            Assert.Equal(scene.Render(), scene.Run(new[] {"swap", "0", "0", "1", "0"}));
        }

        [Fact]
        public void WithoutLoadColorsTheTokensGetRandomColoursOfTheLevelsPalette()
        {
            // Seeding the engine makes the random colours the same on each run, so the differ
            // count below is repeatable.
            UnityEngine.Engine.Seed(7);
            var scene = M3Scene.Start(Data("classic_01", false));
            var json = Puzzle("classic_01");
            var differ = json.tokens.Count(t => (TokenColor)t.color != scene.Core.tokens[new RectPoint(t.x, t.y)].Color);
            Assert.True(differ > 0);
            // Orange must appear on no token, because it lies outside the colours the level may
            // draw from.
            Assert.DoesNotContain(scene.Core.tokens.Values, t => t.Color == TokenColor.Orange);
        }
    }
}
