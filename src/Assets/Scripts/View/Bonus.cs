/*
 * Grants an end-of-moves bonus reward and arranges its badge on an out-of-moves handler. Each tier
 * pairs AddItems, which grants rewards, with PrepareBadge, which moves the handler's badge to
 * BadgePosLeft over one second. PrepareBadge then spawns a booster badge at BadgePosRight and a
 * plus badge at BadgePosInit under the handler's Pivot. BonusLevel1 grants nothing and leaves the
 * badge in place.
 */
using DG.Tweening;
using Gamelogic;
using Gamelogic.Extensions;
using State;
using UnityEngine;

namespace Assets.Scripts.View
{
	abstract class Bonus
	{
		public abstract void AddItems();

		public abstract void PrepareBadge(M3OutOfMovesViewHandler handler);
	}

	class BonusLevel1: Bonus
	{
		public override void AddItems()
		{
			;
		}

		public override void PrepareBadge(M3OutOfMovesViewHandler handler)
		{
			;
		}
	}

	class BonusLevel2: Bonus
	{
		public override void AddItems()
		{
			M3Core.Instance.AddBooster("Bomb5");
		}

		public override void PrepareBadge(M3OutOfMovesViewHandler handler)
		{
			handler.Badge.transform.DOLocalMove(handler.BadgePosLeft.localPosition,1.0f);
			Object.Instantiate(handler.BoosterBadge1, handler.BadgePosRight.position, Quaternion.identity, handler.Pivot).transform.ResetScale();
			// The plus badge takes the badge's initial spot, and the booster badge sits to the
			// right.
			Object.Instantiate(handler.BoosterBadgePlus, handler.BadgePosInit.position, Quaternion.identity, handler.Pivot).transform.ResetScale();
		}
	}


	class BonusLevel3 : Bonus
	{
		public override void AddItems()
		{
			M3Core.Instance.AddBooster("Bomb6");
			// The extra pickaxe is written to the save at once, and then the board view refreshes
			// its shown pickaxe count.
			StateHolder.Instance.Save.pickaxes++;
			StateHolder.Instance.SaveGame();
			Assets.Scripts.View.Attribute.Views.Get<M3BoardViewHandler>().UpdatePickaxeCount();
		}

		public override void PrepareBadge(M3OutOfMovesViewHandler handler)
		{
			handler.Badge.transform.DOLocalMove(handler.BadgePosLeft.localPosition, 1.0f);
			Object.Instantiate(handler.BoosterBadge2, handler.BadgePosRight.position, Quaternion.identity, handler.Pivot).transform.ResetScale();
			Object.Instantiate(handler.BoosterBadgePlus, handler.BadgePosInit.position, Quaternion.identity, handler.Pivot).transform.ResetScale();
		}
	}

}
