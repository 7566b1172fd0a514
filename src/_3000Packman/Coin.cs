/*
 * Shows a "Coins +1!" floating text and hides the coin when any 2D trigger collider enters it.
 */
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;


namespace _3000Packman
{
    public class Coin : MonoBehaviour
    {
        public TMPro.TextMeshPro textPrefab;


        private void OnTriggerEnter2D(Collider2D other)
        {
            print("trigger enter");
            Utils3000.ShowFloatingText("Coins +1!", Vector3.back * 5, textPrefab.transform);
            gameObject.SetActive(false);
        }
    }
}
