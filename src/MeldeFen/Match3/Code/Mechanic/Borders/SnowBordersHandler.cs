/*
 * Outlines connected snow. A token with a positive Snow value gets border pieces toward
 * neighbouring points that hold no token or a token whose Snow value is zero or less. It loses
 * every piece once its own value drops to zero. Prefab arrays are taken from the snow mechanic
 * node when this class is first initialised.
 */
using Gamelogic.Grids;
using UnityEngine;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Mechanic.Node;

namespace MeldeFen.Match3.Code.Mechanic.Borders
{
    public class SnowBordersHandler : AbstractBordersHandler
    {
        private readonly AbstractToken _token;

        private static readonly Transform[][] ArraysImpl =
        {
            SnowMechanicNode.Instance.SnowBorders, SnowMechanicNode.Instance.SnowOutCorners,
            SnowMechanicNode.Instance.SnowRightInCorners
        };

        public SnowBordersHandler(AbstractToken token) : base(token.transform)
        {
            _token = token;
        }

        protected override bool CanHaveBorders
        {
            get { return _token["Snow"] > 0; }
        }

        protected override RectPoint Point
        {
            get { return _token.Point; }
        }

        protected override Transform[][] Arrays
        {
            get { return ArraysImpl; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            AbstractToken token;
            Core.tokens.TryGetValue(point, out token);
            return token == null || token["Snow"] <= 0;
        }
    }
}
