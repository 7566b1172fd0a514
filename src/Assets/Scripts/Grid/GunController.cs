/*
 * Abstract rotatable gun that blocks cells, with the sprite-name postfix supplied by subclasses.
 * After every Rotate, UpdateView counter-rotates the Cannon child and picks a side, down or up
 * cannon sprite from GetArrowVector's facing. It also enables only the matching Boom child, whose
 * ParticleSystem becomes boom. Boom hands the firing effect to the InputController's fxController.
 */
using Assets.Scripts.Input;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public abstract class GunController : MapEntity
    {
        /// <summary>
        /// Reassigned by UpdateView to the particle system of the active Boom child.
        /// </summary>
        public ParticleSystem boom;

        public override bool IsRotatable
        {
            get { return true; }
        }

        public override bool IsObstacle
        {
            get { return true; }
        }

        public override void Rotate()
        {
            base.Rotate();
            UpdateView();
        }

        public void Boom()
        {
            Singleton<InputController>.Instance.fxController.Boom(this);
        }

        public abstract string GetPostfix();

        public override void UpdateView()
        {
            var cannonTransform = transform.Find("Cannon");
            var localEulerAngles = cannonTransform.transform.localEulerAngles;
            // Negating the parent's z cancels its rotation. For example, a parent at 270° gives
            // the Cannon -270°, so the sprite stays upright and the direction is shown through
            // sprite choice and FlipX.
            localEulerAngles.z = -transform.localEulerAngles.z;
            cannonTransform.localEulerAngles = localEulerAngles;
            var gunSprite = cannonTransform.GetComponent<tk2dBaseSprite>();
            var arrowVector = GetArrowVector();
            var bUP = transform.Find("BoomUP");
            var bLEFT = transform.Find("BoomLEFT");
            var bRIGHT = transform.Find("BoomRIGHT");
            var bDOWN = transform.Find("BoomDOWN");
            // All four effects are hidden first. If the facing matches none of the four cases,
            // none is shown and boom keeps its previous value.
            bLEFT.gameObject.SetActive(false);
            bRIGHT.gameObject.SetActive(false);
            bUP.gameObject.SetActive(false);
            bDOWN.gameObject.SetActive(false);
            if (arrowVector == RectPoint.West)
            {
                gunSprite.SetSprite("CannonSide" + GetPostfix());
                gunSprite.FlipX = false;
                bLEFT.gameObject.SetActive(true);
                boom = bLEFT.GetComponent<ParticleSystem>();
            }
            else if (arrowVector == RectPoint.East)
            {
                gunSprite.SetSprite("CannonSide" + GetPostfix());
                gunSprite.FlipX = true;
                bRIGHT.gameObject.SetActive(true);
                boom = bRIGHT.GetComponent<ParticleSystem>();
            }
            else if (arrowVector == RectPoint.South)
            {
                gunSprite.SetSprite("CannonDown" + GetPostfix());
                gunSprite.FlipX = false;
                bDOWN.gameObject.SetActive(true);
                boom = bDOWN.GetComponent<ParticleSystem>();
            }
            else if (arrowVector == RectPoint.North)
            {
                gunSprite.SetSprite("CannonUp" + GetPostfix());
                gunSprite.FlipX = false;
                bUP.gameObject.SetActive(true);
                boom = bUP.GetComponent<ParticleSystem>();
            }
        }
    }
}
