/*
 * Outlines groups of honey tokens. A token borders any neighbouring point that holds no token or a
 * token of another type, and a token that isn't honey loses all its pieces. Prefab arrays are read
 * from the goo mechanic node once, when this class is first initialised, so that node must exist
 * by then.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Borders
{
    public class GooBordersHandler : AbstractBordersHandler
    {
        private readonly AbstractToken _token;
        
        private static readonly Transform[][] ArraysImpl =
        {
            GooMechanicNode.Instance.GooBorders, GooMechanicNode.Instance.GooOutCorners, GooMechanicNode.Instance.GooRightInCorners
        };

        public GooBordersHandler(AbstractToken c):base(c.transform)
        {
            _token = c;
        }

        protected override bool CanHaveBorders
        {
            get { return _token is HoneyToken; }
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
            Core.tokens.TryGetValue(point,out token);
            return token == null || !(token is HoneyToken);
        }
    }
}
