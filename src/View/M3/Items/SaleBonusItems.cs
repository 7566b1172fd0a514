/*
 * Item list controller for SaleBonusItem entries, with no members of its own.
 */
using Items.Common;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Extensions;
using I2.Loc;
using View.M3.DLS;


namespace View.M3.Items
{
	public class SaleBonusItems : ItemsController<SaleBonusItem>
	{

	}
}
