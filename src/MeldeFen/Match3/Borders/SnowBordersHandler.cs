/*
 * Draws snow edges around a token whose snow level is above zero. A neighbor counts as bordering
 * when no token stands there or its token has no snow.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Borders
{
    public class SnowBordersHandler : AbstractBordersHandler
    {
        private readonly AbstractToken cell;

        private static readonly Transform[][] arrays =
        {
            M3Prefabs.Instance.snowBorders,
            M3Prefabs.Instance.snowOutCorners,
            M3Prefabs.Instance.snowRightInCorners
        };

        public SnowBordersHandler(AbstractToken _cell, M3Core m3Core) : base(_cell.transform, m3Core)
        {
            cell = _cell;
        }

        protected override bool CanHaveBorders
        {
            get { return cell.SnowLevel > 0; }
        }

        protected override RectPoint Point
        {
            get { return cell.point; }
        }

        protected override Transform[][] Arrays
        {
            get { return arrays; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            AbstractToken controller;
            // For a point not in the map, TryGetValue leaves controller null, and that counts as a
            // border.
            m3Core.tokens.TryGetValue(point, out controller);
            return controller == null || !(controller.SnowLevel > 0);
        }
    }
}
