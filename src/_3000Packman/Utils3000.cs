/*
 * Spawns a copy of a text prefab and runs one DOTween sequence on it: grow from scale 15 to 18
 * while fading in, rise 100 units, fade out, then destroy the copy on kill.
 */
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.UI;


namespace _3000Packman
{
	public class Utils3000
	{
		public static void ShowFloatingText(string text, Vector3 initPos, Transform prefab)
		{
			var tr = Object.Instantiate(prefab);
			var meshPro = tr.GetComponentInChildren<TMPro.TextMeshPro>();
			meshPro.text = text;
			tr.position = initPos;
			var posY = initPos.y;
			var seq = DOTween.Sequence();
			seq.OnStart(()=>
			{
				// These start values are set in OnStart, so the text begins hidden at local z -50.
				tr.SetLocalZ(-50);
				meshPro.transform.localScale = new Vector3(15f,15f, 1f);
				meshPro.alpha = 0;
			});
			seq.Append(DOTween.To(()=> meshPro.transform.localScale, value=> meshPro.transform.localScale = value, new Vector3(18f,18f, 1f), 0.1f));
			seq.Join(meshPro.DOFade(1, 0.1f));
			seq.Append(tr.DOMoveY(posY + 100, 1.5f));
			seq.Append(meshPro.DOFade(0, 0.6f));
			seq.OnKill(()=>
			{
				Object.Destroy(tr.gameObject);
			});
		}
	}
}
