/*
 * Works out which board cells of a puzzle, as read from its JSON, can be reached from the highest
 * row, and which bottom-row cells are cut off from their neighbours. Both public methods first
 * build the same set of visible cells: every grid point, minus empty cells and minus cells that
 * are hidden or covered. FindAccessibleCells then flood-fills from the highest-row cells through
 * visible, unfixed, undivided neighbours. FindSeparatedBottomCells only compares row 0 with row 1.
 * Both are extension methods on NewPuzzleJson and change neither the puzzle nor the tokens
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Json
{
    public static class NewPuzzleJsonAlgorithms
    {
        /// <summary>
        /// Returns the visible cells reached by the flood fill, minus fixed tokens, and minus every
        /// token position when woTokens is true. When a tokens dictionary is passed, live tokens
        /// whose IsFixed is set also count as fixed.
        /// </summary>
        public static HashSet<RectPoint> FindAccessibleCells(
            this Assets.Scripts.Json.NewPuzzleJson puzzleJson, bool woTokens = true,
            Dictionary<RectPoint, AbstractToken> tokens = null)
        {
            // Starts from the full width by height rectangle, so a 3 by 2 puzzle begins with six
            // points.
            var visibleCells = new HashSet<RectPoint>();
            for (var i = 0; i < puzzleJson.width; i++)
            for (var j = 0; j < puzzleJson.height; j++)
                visibleCells.Add(new RectPoint(i, j));

            foreach (var emptyCell in puzzleJson.emptyCells)
                visibleCells.Remove(new RectPoint(emptyCell.x, emptyCell.y));

            foreach (var cell in puzzleJson.cells)
            {
                if (cell == null)
                    continue;
                // && binds tighter than ||, so a cell is dropped if it is flagged hidden, or if it
                // has a TopCoverCell whose level is above 0.
                if (cell.args.flags.ContainsKey("hidden") ||
                    cell.args.mechArgs.ContainsKey("TopCoverCell") &&
                    cell.args.mechArgs["TopCoverCell"]["level"] > 0)
                    visibleCells.Remove(new RectPoint(cell.x, cell.y));
            }

            // Takes the start points for the flood fill from the visible set as it stands at this
            // point.
            var relativelyStableCells = PrepareGenerationPoints(visibleCells, puzzleJson);

            var nonFixedTokens = new HashSet<RectPoint>(visibleCells);
            if (woTokens)
                foreach (var token in puzzleJson.tokens)
                    nonFixedTokens.Remove(new RectPoint(token.x, token.y));

            // A point is fixed if its token is named NutToken, is fixed in the live tokens
            // dictionary, or has a FixatorLevel or CrateLevel int above 0. The outer loop runs the
            // whole token list once per name, and the HashSet takes in the repeated adds.
            var fixedTokens = new HashSet<RectPoint>();
            var fixedTokenNames = new[] { "Fixator", "Crate" };
            var nameTokenNames = new[] { "NutToken" };
            foreach (var fixatorName in fixedTokenNames)
            foreach (var token in puzzleJson.tokens)
            {
                var point = new RectPoint(token.x, token.y);
                if (nameTokenNames.Contains(token.name))
                {
                    fixedTokens.Add(point);
                }
                else if (tokens != null)
                {
                    tokens.TryGetValue(point, out var res);
                    if (res != null && res.IsFixed)
                        fixedTokens.Add(point);
                }

                if (token.args == null)
                    continue;

                // Builds the key to check, such as "FixatorLevel" on the first pass and
                // "CrateLevel" on the second.
                var shiftProperty = fixatorName + "Level";
                if (token.args.ints.ContainsKey(shiftProperty)
                    && token.args.ints[shiftProperty] > 0)
                    fixedTokens.Add(point);
            }

            var grid = RectGrid<CellController>.Rectangle(puzzleJson.width, puzzleJson.height);
            var connectedPoints = new HashSet<RectPoint>();
            // Flood-fills from each start point and joins the results. A step between two points
            // is refused if either holds a fixed token, either is not visible, or a divider lies
            // between them.
            foreach (var point in relativelyStableCells)
                connectedPoints.UnionWith(grid.GetConnectedSet(point,
                    (p1, p2) =>
                    {
                        if (fixedTokens.Contains(p1) || fixedTokens.Contains(p2))
                            return false;

                        if (!visibleCells.Contains(p1) || !visibleCells.Contains(p2))
                            return false;

                        if (CellDividersMechanicNode.IsThereBorderBetween(p1, p2))
                            return false;

                        return true;
                    }
                ));

            // Keeps only the candidate cells that the fill reached.
            nonFixedTokens.IntersectWith(connectedPoints);
            return nonFixedTokens;
        }

        /// <summary>
        /// Returns the visible row-0 cells with no visible horizontal neighbour in row 0, no
        /// visible cell straight above, and at least one visible diagonal cell in row 1. The
        /// woTokens and tokens parameters are not read.
        /// </summary>
        public static HashSet<RectPoint> FindSeparatedBottomCells(
            this Assets.Scripts.Json.NewPuzzleJson puzzleJson, bool woTokens = true,
            Dictionary<RectPoint, AbstractToken> tokens = null)
        {
            var visibleCells = new HashSet<RectPoint>();
            for (var i = 0; i < puzzleJson.width; i++)
            for (var j = 0; j < puzzleJson.height; j++)
                visibleCells.Add(new RectPoint(i, j));

            foreach (var emptyCell in puzzleJson.emptyCells)
                visibleCells.Remove(new RectPoint(emptyCell.x, emptyCell.y));

            foreach (var cell in puzzleJson.cells)
            {
                if (cell == null)
                    continue;
                if (cell.args.flags.ContainsKey("hidden") ||
                    cell.args.mechArgs.ContainsKey("TopCoverCell") &&
                    cell.args.mechArgs["TopCoverCell"]["level"] > 0)
                    visibleCells.Remove(new RectPoint(cell.x, cell.y));
            }

            // Neighbour tests read zeroRow and firstRow, so removing cells from separatedCells
            // during the loop does not change later tests.
            var zeroRow = new HashSet<RectPoint>(visibleCells.Where(point => point.Y == 0));
            var firstRow = new HashSet<RectPoint>(visibleCells.Where(point => point.Y == 1));
            var separatedCells = new HashSet<RectPoint>(visibleCells.Where(point => point.Y == 0));
            var cells = new List<RectPoint>(zeroRow);
            foreach (var cell in cells)
            {
                var leftUpperBorderCell = cell + RectPoint.North + RectPoint.West;
                var rightUpperBorderCell = cell + RectPoint.North + RectPoint.East;
                // For example, (3,0) is kept when (2,0), (4,0) and (3,1) are not visible but (2,1)
                // is. It is removed as soon as (3,1) is visible, or when neither (2,1) nor (4,1)
                // is.
                if (zeroRow.Contains(cell + RectPoint.East) ||
                    zeroRow.Contains(cell + RectPoint.West) ||
                    firstRow.Contains(cell + RectPoint.North) ||
                    (!firstRow.Contains(leftUpperBorderCell) &&
                     !firstRow.Contains(rightUpperBorderCell)))
                    separatedCells.Remove(cell);
            }

            return separatedCells;
        }

        /// <summary>
        /// Picks the visible cells whose Y is height - 1, then removes any cell whose mechArgs
        /// holds a TeleportExit.
        /// </summary>
        private static List<RectPoint> PrepareGenerationPoints(
            HashSet<RectPoint> visibleCells, Assets.Scripts.Json.NewPuzzleJson puzzleJson)
        {
            var cells = new List<RectPoint>();

            foreach (var visibleCell in visibleCells)
                if (visibleCell.Y == puzzleJson.height - 1)
                    cells.Add(visibleCell);

            foreach (var cell in puzzleJson.cells)
                if (cell != null)
                    if (cell.args.mechArgs.ContainsKey("TeleportExit"))
                        cells.Remove(new RectPoint(cell.x, cell.y));

            return cells;
        }
    }
}
