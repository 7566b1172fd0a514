/*
 * Defines a non-interactive stone piece that only a pickaxe pop or a pop hosted by a normal bomb
 * can remove; such a pop plays the stone crack sound and shows rock debris, while any other pop
 * leaves it untouched.
 */
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
	public class StoneToken : AbstractToken
	{
		public StoneToken()
		{
		}

		public override bool IsInteractive
		{
			get { return false; }
		}
		
		public override bool CanBeRemovedByThisPop
		{
			get
			{
				return popContext.byPickaxe || (popContext.host != null && popContext.host.IsNormalBomb);
			}
		}
		
		protected override void OnPop()
		{
			if (!CanBeRemovedByThisPop)
			{
				return;
			}
			
			m3Core.SoundController.Play(StoneMechanicNode.Instance.StoneCrack);
			ShowDebrisTween(StoneMechanicNode.Instance.RockDebris);
		}
	}
}
