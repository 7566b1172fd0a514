/*
 * Unity component that holds a tk2dSprite reference for a carpet view and offers an
 * UpdateMechanicView entry that takes a RectPoint grid position.
 */
using Gamelogic.Grids;
using tk2dRuntime.TileMap;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class CarpetBehaviour : MonoBehaviour
    {
        public tk2dSprite sprite;

        private void Start()
        {
            
        }

        public void UpdateMechanicView(RectPoint point)
        {
            
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
    }
}
