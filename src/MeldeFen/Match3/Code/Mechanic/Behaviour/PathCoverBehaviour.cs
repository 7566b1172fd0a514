/*
 * Gives a path cover one of three random slab sprites, Slab1 to Slab3, on start. When its cell
 * updates the mechanic view, it shifts its depth by 0.001 per grid row.
 */
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class PathCoverBehaviour : MonoBehaviour {
        public tk2dSprite sprite;
        void Start()
        {
            int spriteIndex = Random.Range(1, 4);
            sprite.SetSprite("Slab" + spriteIndex);
        }

        public void UpdateMechanicView(RectPoint point)
        {
            transform.SetLocalZ(transform.localPosition.z + 1e-3f * point.Y);
        }
    }
}
