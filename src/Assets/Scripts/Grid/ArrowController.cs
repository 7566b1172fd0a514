/*
 * Arrow piece on the background layer that the player can rotate. Init looks up the optional child
 * "Sprite/AuxArrows" once and hides it, and EnableAuxArrows later shows or hides it. It does
 * nothing when that child is absent.
 */
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public class ArrowController : MapEntity
    {
        /// <summary>
        /// Stays null when the prefab has no Sprite/AuxArrows child.
        /// </summary>
        private Transform auxArrows;

        public override MapLayer Layer
        {
            get { return MapLayer.Bg; }
        }

        public override bool IsRotatable
        {
            get { return true; }
        }

        public override void Init()
        {
            base.Init();
            auxArrows = this.transform.Find("Sprite/AuxArrows");
            EnableAuxArrows(false);
        }

        public void EnableAuxArrows(bool isEnable)
        {
            if (auxArrows == null) return;
            auxArrows.gameObject.SetActive(isEnable);
        }
    }
}
