/*
 * A bomb that hits its own cell and its four orthogonal neighbours, costs 1, and adds one to the
 * BombsMatch4 target when it pops while free. Run slides the bomb in one direction by chaining
 * SimplySwap tweens with each token in its way. It then fires the bomb at its final point through
 * ClassicM3Control's double-click activation.
 */
using MeldeFen.Match3.Code.Control;
using DG.Tweening;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;
using Object = UnityEngine.Object;

namespace MeldeFen.Match3.Token
{
    public class BombMatch4Ball : AbstractBomb
    {
        private readonly RectPoint[] _neighbourDirections = new[]
                                                            {
                                                                RectPoint.North,
                                                                RectPoint.East,
                                                                RectPoint.South,
                                                                RectPoint.West
                                                            };

        public BombMatch4Ball() { }

        public override int BombPrice
        {
            get { return 1; }
        }

        /// <summary>
        /// Returns five points with this cell first; they are not checked against the board here.
        /// </summary>
        public override OrderedSet<RectPoint> SelectVictims()
        {
            var result = new OrderedSet<RectPoint>() { Point };

            foreach (var dir in _neighbourDirections)
            {
                result.Add(Point + dir);
            }
            return result;
        }

        protected override void OnPop()
        {
            base.OnPop();

            if (IsFree)
            {
                Core.PuzzleValues.IncTarget(PuzzleTargetType.BombsMatch4, TokenColor.All, 1);
            }
        }

        public void Run(RectPoint direction)
        {
            AbstractToken token;
            Core.tokens.TryGetValue(Point + direction, out token);

            var seq = DOTween.Sequence();

            // The loop reads the cell ahead of Point again after each swap, so it ends only once
            // SimplySwap has moved this token and the next cell is empty. The callback fires the
            // bomb at whatever Point is when the sequence reaches it, and Core.Control must be a
            // ClassicM3Control.
            while (token != null)
            {
                seq.Append(ButterflyToken.SimplySwap(this, token));
                Core.tokens.TryGetValue(Point + direction, out token);
            }
            
            seq.AppendCallback(() =>
                               {
                                   var c = Core.Control as ClassicM3Control;
                                   c.ActivateBombByDoubleClick(Point);
                               });
        }
    }
}
