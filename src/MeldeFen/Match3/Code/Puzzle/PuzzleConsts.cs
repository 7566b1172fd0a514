/*
 * Maps each listed puzzle target type to a function that returns the object used as its icon, read
 * from the singleton of that type's mechanic node.
 */
using System;
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;


namespace MeldeFen.Match3.Code.Puzzle {
	public static class PuzzleConsts {
		/// <summary>
		/// Values are functions, so each node's Instance is read only when an entry is called, not
		/// when the dictionary is built; results are typed object and need a cast. Types not
		/// listed, such as Beetles, have no entry, so indexing with them throws
		/// KeyNotFoundException. All four bomb types read from ClassicM3MechanicNode, and Crates
		/// uses the first element of its Crates list.
		/// </summary>
		public static Dictionary<PuzzleTargetType, Func<object>> GOs = new Dictionary<PuzzleTargetType, Func<object>>() {
			{PuzzleTargetType.Treasures, () => AbstractMechanicNode<TreasureMechanicNode>.Instance.SmallIdol},
			{PuzzleTargetType.Nuts, () => AbstractMechanicNode<NutMechanicNode>.Instance.Token.gameObject},
			{PuzzleTargetType.Honey, () => AbstractMechanicNode<GooMechanicNode>.Instance.Goo},
			{PuzzleTargetType.Butterfly, () => AbstractMechanicNode<ButterflyMechanicNode>.Instance.Ballons},
			{PuzzleTargetType.CountdownTokens, () => AbstractMechanicNode<CountdownMechanicNode>.Instance.Token.gameObject},
			{PuzzleTargetType.Cones, () => AbstractMechanicNode<ConeMechanicNode>.Instance.Token.gameObject},
			{PuzzleTargetType.Eggs, () => AbstractMechanicNode<EggMechanicNode>.Instance.Token.gameObject},
			{PuzzleTargetType.CollectTokens, () => AbstractMechanicNode<CellMechanicNode>.Instance.SimpleToken},
			{PuzzleTargetType.Blackies, () => AbstractMechanicNode<SnowMechanicNode>.Instance.ItemInSnow.gameObject},
			{PuzzleTargetType.Tiles, () => AbstractMechanicNode<TileMechanicNode>.Instance.Tile.gameObject},
			{PuzzleTargetType.Points, () => AbstractMechanicNode<StoneMechanicNode>.Instance.Token.gameObject},
			{PuzzleTargetType.Crates, () => AbstractMechanicNode<CrateMechanicNode>.Instance.Crates[0].gameObject},
			{PuzzleTargetType.BombsMatch4, () => AbstractMechanicNode<ClassicM3MechanicNode>.Instance.BombMatch4},
			{PuzzleTargetType.BombsMatch5, () => AbstractMechanicNode<ClassicM3MechanicNode>.Instance.BombMatch5},
			{PuzzleTargetType.BombsMatch6, () => AbstractMechanicNode<ClassicM3MechanicNode>.Instance.BombMatch6},
			{PuzzleTargetType.BombsMatch7, () => AbstractMechanicNode<ClassicM3MechanicNode>.Instance.BombMatch7},
		};
	}
}
