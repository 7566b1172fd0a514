/*
 * Tracks tile layers under a cell as an integer level, draws them as one sprite part, and counts
 * each removed layer toward the Tiles puzzle target. A pop with layers left calls Hit, which
 * removes one layer, or every remaining layer when the cell's token was popped by a tractor. The
 * constructor subscribes to the cell's toolbar-view event and Clear unsubscribes it.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public class TileCellIntMechanic : AbstractCellIntMechanic
    {
        public TileCellIntMechanic(CellController cell) : base(cell)
        {
            cell.UpdateForToolbarTileViewEvent += UpdateForToolbarTileView;
        }

        protected override void UpdateMechanicView()
        {
            var intValue = IntValue;

            var parts = Cell.parts;
            var pool = M3Core.Instance.Pool;

            // At level 0 or below the tile part is despawned and dropped from the cell's parts.
            if (intValue <= 0)
            {
                if (parts.ContainsKey("tile"))
                    pool.Despawn(parts["tile"]);
                parts.Remove("tile");
            }
            else
            {
                // The tile object is spawned once and reused; later level changes only swap its
                // sprite.
                if (!parts.ContainsKey("tile"))
                {
                    var tile = pool.Spawn(TileMechanicNode.Instance.Tile);
                    tile.parent = Cell.transform;
                    tile.ResetScale();
                    tile.localPosition = new Vector3(0.0f, 0.0f, -0.2f);
                    parts.Add("tile", tile);
                }

                var names = M3Core.Instance.Control.GetTileNames();

                // Level 1 takes the first tile name and any higher level the second, so level 2 or
                // 3 shows names[1].
                parts["tile"].GetComponent<tk2dBaseSprite>().SetSprite(intValue == 1 ? names[0] : names[1]);
            }
        }

        public override bool OnPop()
        {
            if (IntValue > 0)
            {
                Hit();
                M3Core.Instance.UpdateTargetsView();
            }
            // Always returns true, so a tile never stops the cell's pop.
            return true;
        }

        public void UpdateForToolbarTileView()
        {
            Cell.transform.SetScaleXY(0.8f, 0.8f);
        }

        public override void Clear()
        {
            base.Clear();
            Cell.UpdateForToolbarTileViewEvent -= UpdateForToolbarTileView;
        }

        protected override void Hit()
        {
            IntValue--;
            M3Core.Instance.PuzzleValues.IncTarget(PuzzleTargetType.Tiles, TokenColor.All, 1);
            // A tractor pop strips all remaining layers, each counted: with IntValue 3 the target
            // goes up by 1 above and by 2 more in this loop, ending at 0.
            if (Cell.Token != null && Cell.Token.PopContext != null && Cell.Token.PopContext.byTractor)
            {
                while (IntValue > 0)
                {
                    IntValue--;
                    M3Core.Instance.PuzzleValues.IncTarget(PuzzleTargetType.Tiles, TokenColor.All, 1);
                }
            }
        }

        public override void Toggle()
        {
            base.Toggle();
            // The editor refreshes the Tiles target after each toggle.
            M3EditorUtils.UpdateTarget(PuzzleTargetType.Tiles, true, true);
        }


        public override string MechanicKey
        {
            get { return "TileCell"; }
        }

        public override int ValuesLimit
        {
            get { return 3; }
        }
    }
}
