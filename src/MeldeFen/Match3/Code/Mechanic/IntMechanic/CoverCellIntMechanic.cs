/*
 * Keeps a cell-level cover counter between 0 and 2 and shows it as a pooled cover part on the
 * cell. Each pop removes one layer and asks the treasure controller to reveal at the cell's point.
 * The static view helper rebuilds any keyed part from a level and is public so other code can
 * reuse it.
 */
namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
	using System;
	using System.Collections.Generic;
	using MeldeFen.Match3.Code.Mechanic.Node;
	using Gamelogic.Extensions;
	using UnityEngine;

	public class CoverCellIntMechanic : AbstractCellIntMechanic
	{
		public CoverCellIntMechanic(CellController cell) : base(cell)
		{
		}

		protected override void UpdateMechanicView()
		{
			UpdateCoverView(Cell, "cover", IntValue, AbstractMechanicNode<TreasureMechanicNode>.Instance.Covers);
		}

		public override string MechanicKey
		{
			get { return "CoverCell"; }
		}

		public override int ValuesLimit
		{
			get { return 2; }
		}

		public override bool OnPop()
		{
			// A pop on a cell with no cover left changes nothing, yet still returns true.
			if (IntValue > 0)
			{
				--IntValue;
				M3Core.Instance.TreasureController.RevealTreasure(new[] {Cell.Point});
			}
			return true;
		}

		public override void OnCtrlPlus()
		{
			// The editor shortcuts clamp to the same 0..2 range that ValuesLimit reports.
			IntValue = Mathf.Clamp(IntValue + 1, 0, 2);
		}

		public override void OnCtrlMinus()
		{
			IntValue = Mathf.Clamp(IntValue - 1, 0, 2);
		}

		public static void UpdateCoverView(CellController cell, string partKey, int level, Transform[] prefabs, Action<Transform> initAction = null)
		{
			var parts = cell.parts;
			var pool = M3Core.Instance.Pool;
			// The old part is always despawned first, so a level change swaps prefabs rather than
			// stacking them: level 2 spawns prefabs[1], and level 0 leaves the cell bare.
			if (parts.ContainsKey(partKey))
			{
				pool.Despawn(parts[partKey]);
				parts.Remove(partKey);
			}
			if (level > 0 && !parts.ContainsKey(partKey))
			{
				var part = pool.Spawn(prefabs[(level - 1)]);
				part.parent = cell.transform;
				part.ResetScale();
				part.localPosition = new Vector3(0, 0, 0);
				if (initAction != null)
					initAction(part);
				parts.Add(partKey, part);
			}
		}
	}
}
