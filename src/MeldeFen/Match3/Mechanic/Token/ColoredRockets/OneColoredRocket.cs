/*
 * Rocket visual holding a sprite and a trail. SetColor switches the sprite to the name built from
 * "Rocket_", the color's name, and "_One".
 */
#region using
using MeldeFen.Match3.Token;
using UnityEngine;
#endregion

namespace MeldeFen.Match3.Mechanic.Token.ColoredRockets
{
    public class OneColoredRocket : MonoBehaviour
    {
        public tk2dSprite Sprite;
        public TrailRenderer TrailRenderer;

        public void SetColor(TokenColor color)
        {
            Sprite.SetSprite("Rocket_" + color + "_One");
        }
    }
}
