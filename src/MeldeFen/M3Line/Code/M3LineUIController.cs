/*
 * Shows the damage text and places the front enemy of a list in the enemy spot, passing it the
 * leftover damage.
 */
using System.Collections.Generic;
using MeldeFen.M3Line.Code;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.M3Line.Code
{
    public class M3LineUIController : Singleton<M3LineUIController>
    {
        public tk2dTextMesh DamageText;
        public Transform EnemySpot;


        public void SetText(string text)
        {
            DamageText.text = text;
        }

        public void ClearDamageText()
        {
            DamageText.text = string.Empty;
        }

        /// <summary>
        /// Clears the spot first and then shows list[0] there, activated, reparented and moved to
        /// the spot's origin; with an empty list the spot stays empty.
        /// </summary>
        public void UpdateEnemyView(List<EnemyController> list, int leftDmg)
        {
            EnemySpot.DestroyChildren();
            if (list.IsEmpty()) return;

            var enemyController = list[0];
            enemyController.gameObject.SetActive(true);
            enemyController.transform.parent = EnemySpot;
            enemyController.transform.ResetLocalPosition();
            enemyController.Damage(leftDmg);
        }
    }
}
