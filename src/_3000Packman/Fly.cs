/*
 * Moves the object up and back without end and shows "Ouch!" whenever a trigger collider enters
 * it.
 */
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;


namespace _3000Packman
{
    public class Fly : MonoBehaviour
    {
        public TMPro.TextMeshPro textPrefab;



		public void Init(RectPoint point)
		{
			var centerPos = transform.localPosition;
		    // The target is 230 local units up; each leg runs 2.2 seconds linearly, and
		    // SetLoops(-1) repeats the pair forever.
		    var targetPos = transform.localPosition + Vector3.up * 115 * 2;
		    var seq = DOTween.Sequence();
            seq.Append(transform.DOLocalMove(targetPos, 2.2f).SetEase(Ease.Linear));
            seq.Append(transform.DOLocalMove( centerPos, 2.2f).SetEase(Ease.Linear));
            seq.SetLoops(-1);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            print("trigger enter");
            Utils3000.ShowFloatingText("Ouch!", Vector3.back * 5, textPrefab.transform);
        }
    }
}
