/*
 * Treats a list of DLSProducts as one product: Init spawns a copy of each as a child, stacked
 * downward, and Aquire forwards to each listed entry.
 */
using System.Collections.Generic;
using UnityEngine;

namespace View.M3.DLS
{
	public class DLSList : DLSProduct
	{
		public List<DLSProduct> list;

		public void Init()
		{
			int i = 0;
			foreach (var p in list)
			{
				var item = Instantiate(p, transform, false);
				// For example, the third entry (i = 2) is placed at y -400, z -3.
				item.transform.localPosition = Vector3.back * 3 + Vector3.down * 200 * i++;
			}
		}

		public override void Aquire()
		{
			foreach (var item in list)
			{
				item.Aquire();
			}
		}
	}
}
