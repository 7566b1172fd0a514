using System;
using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace Assets.MeldeFen.Match3 {

	/// <summary>
	/// A level goal in play: its kind, the count required and the colour it applies to.
	/// </summary>
	public class PuzzleTargetInst {
		public PuzzleTargetType			type;
		public int						amount;
		public TokenColor				tokenColor;

		public virtual PuzzleTargetType Type => type;

		/// <summary>
		/// The goal's picture, as PuzzleConsts names it for its kind; null for a kind it does not name.
		/// </summary>
		public virtual Func<object> IconGO => PuzzleConsts.GOs.ContainsKey(Type) ? PuzzleConsts.GOs[Type] : () => null;

		/// <summary>
		/// The cells of the goal's pieces on the board, of its colour when it has one.
		/// </summary>
		public virtual IEnumerable<RectPoint> GetTargetPoints() {
			var core = Singleton<M3Core>.Instance;
			return core.tokens.Values.Where(t => t.IsCollectable(Type) && (tokenColor == TokenColor.All || t.Color == tokenColor)).Select(t => t.Point)
				.Concat(core.Cells.Values.Where(c => c.IsCollectable(Type)).Select(c => c.Point));
		}

		public virtual int CountTargets() {
			return GetFromCoreTargets(Type);
		}

		/// <summary>
		/// How many pieces of a goal of this kind stand on the board.
		/// </summary>
		protected int GetFromCoreTargets(PuzzleTargetType targetType) {
			return Singleton<M3Core>.Instance.tokens.Values.Count(t => t.IsCollectable(targetType));
		}
	}
}
