using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class HopoverTests
    {
        /// <summary>
        /// Starts the game and opens hop-over level N, registered from the JSON when one is given.
        /// </summary>
        private static void Open(int level, string json = null)
        {
            GameScene.Start(null);
            if (json != null) Engine.RegisterResource("Hopover/level" + level, new TextAsset(json.Replace('\'', '"')));
            Settings.Instance.levelNumber = level;
            SceneManager.LoadScene("HopoverScene");
            GameScene.Settle();
        }

        internal static string Jump(string cells)
        {
            GameScene.Run(("jump " + cells).Split(' '));
            return HopoverScene.Render();
        }

        [Fact]
        public void PlayOpensLevelOneAndItsSolutionWinsIntoTheSave()
        {
            var dir = GameStartTests.NewSaveDir();
            GameScene.Start(dir);
            GameScene.Click("TitleVM.Play");
            var start = HopoverScene.Render();
            Assert.Equal("SC SC .. SC F1\nMoves: 0 0 > 2 0\n", start);
            Assert.Equal(start, Jump("1 0 3 0"));

            Jump("0 0 2 0");
            Assert.Equal(".. .. .. .. SC\nMoves: \nWin\n", Jump("2 0 4 0"));
            Assert.Contains("\"level1_1\"", File.ReadAllText(Path.Combine(dir, "save.json")));
        }

        [Fact]
        public void CatsHopOverAnAdjacentCatOrGunOntoAFreeCellInTheGrid()
        {
            // The cat at 2 2 has a cat, a gun, a fixed cat, a double cat and a heavy gun around it,
            // landing on free cells, the finish and an arrow; an arrow is no obstacle, an occupied
            // landing or one off the grid gives no move, and the fixed cat at 3 2 has none.
            Open(90, "{'width':5,'height':5,'mapEntities':[{'name':'SimpleCat','position':[2,2]},{'name':'SimpleCat','position':[2,3]}," +
                "{'name':'SimpleGun','position':[3,3]},{'name':'FixedCat','position':[3,2]},{'name':'DoubleCat','position':[3,1]}," +
                "{'name':'Finish','position':[4,0]},{'name':'SimpleArrow','position':[2,1]},{'name':'SimpleCat','position':[1,1]}," +
                "{'name':'SimpleCat','position':[0,0]},{'name':'HeavyGun','position':[1,2]},{'name':'FixedArrow','position':[0,2]}," +
                "{'name':'SimpleCat','position':[4,1]}],'solutions':[{'skip':false,'value':[]}]}");
            Assert.Contains("Moves: 1 1 > 1 3, 2 2 > 0 2, 2 2 > 2 4, 2 2 > 4 0, 2 2 > 4 2, 2 2 > 4 4, 2 3 > 0 1, 2 3 > 2 1, 2 3 > 4 3, 3 1 > 1 3, 4 1 > 2 1\n",
                HopoverScene.Render());
        }

        [Fact]
        public void DoubleCatLosesItsHelmetFirstGunShotPuffsAndUndoGoesBackToTheStart()
        {
            Open(2);
            var boards = new List<string> {HopoverScene.Render()};
            foreach (var cells in new[] {"3 1 1 1", "0 0 2 0", "2 0 2 2", "1 2 3 2"})
                boards.Add(Jump(cells));
            Assert.StartsWith(".. SC .. F1\n.. SC dc ..\n", boards[1]);
            Assert.StartsWith(".. SC .. F1\n.. .. dc ..\n.. G^ SC ..\n", boards[2]);
            Assert.StartsWith(".. SC SC F1\n.. .. .. ..\n", boards[3]);
            Assert.EndsWith("Win\n", boards[4]);

            for (var i = 3; i >= 0; i--)
            {
                GameScene.Click("BoardView.Undo");
                Assert.Equal(boards[i], HopoverScene.Render());
            }
            Assert.Contains("BoardView.IsUndoVisible: hidden", GameScene.Render());

            Jump("0 0 2 0");
            Jump("3 1 1 1");
            Assert.Contains("BoardView.IsRestartHighlighted: hidden", GameScene.Render());
            Jump("2 0 0 2");
            Assert.Contains("BoardView.IsRestartHighlighted: visible", GameScene.Render());
        }

        [Fact]
        public void HeavyGunRecoilsPiecesSlideOnArrowsAndUndoPutsThemBack()
        {
            // The hop over the heavy gun fires it north at the cat at 1 2; it recoils onto the
            // simple arrow and slides east, using the arrow up; the cat slides north off a fixed arrow.
            Open(91, "{'width':3,'height':3,'mapEntities':[{'name':'SimpleCat','position':[0,1]}," +
                "{'name':'HeavyGun','position':[1,1],'arrowAngle':270},{'name':'SimpleCat','position':[1,2]}," +
                "{'name':'SimpleArrow','position':[1,0],'arrowAngle':180},{'name':'FixedArrow','position':[2,1],'arrowAngle':270}]," +
                "'solutions':[{'skip':false,'value':[]}]}");
            var start = HopoverScene.Render();
            Assert.Equal(".. SC ..\nSC H^ a^\n.. A> ..\nMoves: 0 1 > 2 1, 1 2 > 1 0\n", start);
            Assert.Equal(".. .. SC\n.. .. a^\n.. .. H^\nMoves: \n", Jump("0 1 2 1"));
            GameScene.Click("BoardView.Undo");
            Assert.Equal(start, HopoverScene.Render());
        }
    }
}
