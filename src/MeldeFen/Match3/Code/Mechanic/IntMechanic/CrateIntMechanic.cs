/*
 * A crate on a token whose int value counts the boards still standing. The view shows that many
 * separate crate parts; normal updates tween removed parts out with a scale, and immediate updates
 * remove them at once. A pop goes through the shared cover logic with wood impact and debris, and
 * the pop that takes the value to zero adds one to the Crates goal.
 */
namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
	using System;
	using Assets.MeldeFen.Match3;
	using MeldeFen.Match3.Code.Mechanic.Node;
	using MeldeFen.Match3.Code.Token;
	using MeldeFen.Match3.Token;
	using UnityEngine;

	/// <summary>
	/// A crate of up to three boards around a token; each hit breaks one, and the last counts
	/// toward the Crates goal.
	/// </summary>
	public class CrateIntMechanic : AbstractTokenIntMechanic, ICollectableMechanic, ICanUpdateTarget
	{
		public CrateIntMechanic(AbstractToken token) : base(token)
		{
		}

		public override string MechanicKey
		{
			get { return "Crate"; }
		}

		public override int ValuesLimit
		{
			get { return 4; }
		}

		protected override void UpdateMechanicView()
		{
			UpdateCrateView(Token.DespawnPartWithScaleTween);
		}

		protected override void UpdateMechanicViewImmediate()
		{
			UpdateCrateView(Token.DespawnPartNow);
		}

		private void UpdateCrateView(Action<Transform> despawnFunc)
		{
			Token.UpdateSeparatePartsView(_intValue, "crate", MechanicNode<CrateMechanicNode>.Instance.Crates, despawnFunc);
		}

		public override bool OnPop()
		{
			// Read before CoverPop lowers the value, so only the pop going from above zero to zero
			// counts: 1 → 0 adds one, and a pop at 0 adds nothing.
			var wasClosed = IntValue > 0;
			var result = CoverPop(MechanicNode<CrateMechanicNode>.Instance.WoodImpact, MechanicNode<CrateMechanicNode>.Instance.WoodDebris);
			if (wasClosed && IntValue == 0)
			{
				M3Core.Instance.PuzzleValues.IncTarget(PuzzleTargetType.Crates, TokenColor.All, 1);
			}
			return result;
		}

		/// <summary>
		/// The remaining boards serve as the container level.
		/// </summary>
		public override int ContainerLevel()
		{
			return _intValue;
		}

		public PuzzleTargetType PuzzleTargetType
		{
			get { return PuzzleTargetType.Crates; }
		}

		public void UpdateTarget()
		{
			M3EditorUtils.UpdateTarget(PuzzleTargetType.Crates, true, true);
		}

		public bool CanChangeCollectableNumber
		{
			get { return false; }
		}
	}
}
