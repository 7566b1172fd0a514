/*
 * Models a lock on a token with up to three levels, each shown as separate parts. Popping a locked
 * token spends a hit and plays the chain sound and debris. Only when the level reaches zero is the
 * token queued for a later pop attempt.
 */
namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
	using Gamelogic.Extensions;
	using MeldeFen.Match3.Code.Token;
	using MeldeFen.Match3.Code.Mechanic.Node;
	using MeldeFen.Match3.Token;
	using UnityEngine;
	using System;

	public class FixatorIntMechanic : AbstractTokenIntMechanic
	{
		public FixatorIntMechanic(AbstractToken token) : base(token)
		{
		}

		public override string MechanicKey
		{
			get { return "Fixator"; }
		}

		protected override void UpdateMechanicView()
		{
            // The animated path removes old parts with a scale tween, while the immediate variant
            // despawns them at once.
            UpdateFixatorView(Token.DespawnPartWithScaleTween);
		}

        protected override void UpdateMechanicViewImmediate()
        {
            UpdateFixatorView(Token.DespawnPartNow);
        }

        private void UpdateFixatorView(Action<Transform> despawnFunc)
        {
            Token.UpdateSeparatePartsView(this._intValue, "fixator", AbstractMechanicNode<FixatorMechanicNode>.Instance.Fixators, despawnFunc);
        }

		public override int ValuesLimit
		{
			get { return 3; }
		}

		public override bool OnPop()
		{
			if(IntValue > 0)
			{
				M3Core.Instance.SoundController.Play(AbstractMechanicNode<FixatorMechanicNode>.Instance.ChainHit);
				Hit();
                Token.ShowDebrisTween(AbstractMechanicNode<FixatorMechanicNode>.Instance.ChainDebris);

                if (IntValue == 0)
                {
                    M3Core.Instance.GoingToPopAttempt.Add(Token);
                }

                // A locked snow token still reports the pop as handled, while other tokens return
                // false.
                if (Token is SnowToken)
                    return true;

                return false;
            }

			return true;
		}

		public override int ContainerLevel()
		{
			return _intValue;
		}
	}
}
