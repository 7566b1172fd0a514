/*
 * Turns the Packman at a corner. Each CornerA forwards its trigger to OnEnter, which picks the
 * direction paired with the other CornerA and pushes a SwipeByX call onto the Packman's actions.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;


namespace _3000Packman
{
    public class Corner : MonoBehaviour
    {
        public TMPro.TextMeshPro textPrefab;
        public List<CornerA> list = new List<CornerA>();
        public List<RectPoint> directions = new List<RectPoint> { RectPoint.East, RectPoint.South };
        private bool isRunning;


        private void OnTriggerEnter2D(Collider2D other)
        {
            print("trigger enter");
            Utils3000.ShowFloatingText("Coins +1!", Vector3.back * 5, textPrefab.transform);
            gameObject.SetActive(false);
        }



        public void OnEnter(CornerA cornerA)
        {
            if (isRunning) return;
            isRunning = true;
            // A half-second DOTween delay clears isRunning, so triggers inside that window are
            // ignored.
            DOTween.Sequence().SetDelay(0.5f).AppendCallback(() => isRunning = false);

            var index = list.IndexOf(cornerA);
            // Entering list[0] picks directions[1] and list[1] picks directions[0]; a CornerA
            // absent from list gives index -1 and newIdx 0.
            var newIdx = (index + 1) % 2;
            var direction = directions[newIdx];
            print("new direction: " + direction);

            Grid3000.Instance.packmanInst.actions.Push(() =>
            {
                Grid3000.Instance.SwipeByX(new RectPoint(
                    Mathf.Abs(direction.X), Mathf.Abs(direction.Y)), (int)Mathf.Sign(direction.X + direction.Y),
                    direction.X == 0);
            });
        }
    }
}
