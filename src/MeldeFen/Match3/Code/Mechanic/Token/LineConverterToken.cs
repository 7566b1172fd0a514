/*
 * A non-interactive bonus, immune to bombs, that recolours the simple tokens around it for a while
 * and can put them back. ConvertAround records each affected token's colour in _converted before
 * repainting it. UnConvertAround, which also runs on OnLostSelection, writes those colours back
 * and empties the record, while Clear empties the record without restoring anything. The static
 * GetPoints builds the level-based neighbourhood, which the area and big bombs also use to choose
 * their victims.
 */
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using MeldeFen.Match3.Token;
using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class LineConverterToken : AbstractLineBonus
    {
        private const int Max = 6;

        /// <summary>
        /// Holds each converted token's colour from before ConvertAround. Keys are unique, so
        /// Dictionary.Add throws on a token already recorded; the map must be emptied by
        /// UnConvertAround or Clear before the same tokens are converted again.
        /// </summary>
        private readonly Dictionary<AbstractToken, TokenColor> _converted = new Dictionary<AbstractToken, TokenColor>();

        protected override int MaxLevel
        {
            get { return Max; }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        public override void OnLostSelection()
        {
            UnConvertAround();
        }

        public void ConvertAround(TokenColor color)
        {
            IEnumerable<RectPoint> points = GetPoints(Point, Level);

            foreach (RectPoint point in points)
            {
                SimpleToken token = Core.GetInteractiveToken(point) as SimpleToken;
                // Cells with no interactive simple token, and tokens whose colour is None, are
                // skipped and not recorded.
                if (token != null && token.Color != TokenColor.None)
                {
                    _converted.Add(token, token.Color);
                    token.Color = color;
                }
            }
        }

        /// <summary>
        /// Each level adds to the one before: 1 gives the 4 orthogonal neighbours, 2 adds the 4
        /// diagonal ones (8 cells), and 3 adds the 4 cells two steps straight out (12). Levels 4
        /// and 5 each add four cells that lie two diagonal steps out and one step back (16, then
        /// 20). Level 6 adds the 4 cells two steps out diagonally, which fills the 5x5 square
        /// around p minus p itself (24). Points are not filtered to the board here.
        /// </summary>
        public static IEnumerable<RectPoint> GetPoints(RectPoint p, int lvl)
        {
            HashSet<RectPoint> points = new HashSet<RectPoint>();
            if (lvl >= 1)
            {
                foreach (RectPoint point in RectPoint.MainDirections)
                {
                    points.Add(p + point);
                }
            }

            if (lvl >= 2)
            {
                foreach (RectPoint point in RectPoint.DiagonalDirections)
                {
                    points.Add(p + point);
                }
            }

            if (lvl >= 3)
            {
                foreach (RectPoint point in RectPoint.MainDirections)
                {
                    points.Add(p + (point * 2));
                }
            }

            if (lvl >= 4)
            {
                points.Add(p + RectPoint.NorthEast * 2 + RectPoint.South);
                points.Add(p + RectPoint.NorthWest * 2 + RectPoint.East);
                points.Add(p + RectPoint.SouthWest * 2 + RectPoint.North);
                points.Add(p + RectPoint.SouthEast * 2 + RectPoint.West);
            }

            if (lvl >= 5)
            {
                points.Add(p + RectPoint.NorthEast * 2 + RectPoint.West);
                points.Add(p + RectPoint.NorthWest * 2 + RectPoint.South);
                points.Add(p + RectPoint.SouthWest * 2 + RectPoint.East);
                points.Add(p + RectPoint.SouthEast * 2 + RectPoint.North);
            }

            if (lvl >= 6)
            {
                foreach (RectPoint point in RectPoint.DiagonalDirections)
                {
                    points.Add(p + (point * 2));
                }
            }
            
            // Levels 7 to 98 give the same 24 cells as level 6; only 99, the big bomb's level,
            // adds every cell key held by the shared core.
            if (lvl >= 99)
            {
                points.AddRange(Singleton<M3Core>.Instance.Cells.Keys);
            }

            return points;
        }

        public override bool IsImmuneToBombs
        {
            get
            {
                return true;
            }
        }

        public void UnConvertAround()
        {
            foreach (var pair in _converted)
            {
                // The saved colour is written back unconditionally, even if the token has changed
                // colour again since the conversion.
                pair.Key.Color = pair.Value;
            }

            _converted.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            // Forgets the saved colours without writing them back, so any tokens still converted
            // keep their new colour.
            ClearConverted();
        }

        private void ClearConverted()
        {
            _converted.Clear();
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            sprite.SetSprite(spriteBaseName + "_Converter");
        }

    }
}
