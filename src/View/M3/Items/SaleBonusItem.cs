/*
 * List item holding a DLSProduct clone. Init parents the clone under the Center child and resets
 * its local position.
 */
using Items.Common;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Extensions;
using I2.Loc;
using View.M3.DLS;


namespace View.M3.Items
{
	public class SaleBonusItem : ItemController
	{
		public DLSProduct Product;
	
		public void Init(DLSProduct dlsProduct)
		{
			Product = Instantiate(dlsProduct, transform.Find("Center"));
			Product.transform.ResetLocalPosition();
		}
	}
}
