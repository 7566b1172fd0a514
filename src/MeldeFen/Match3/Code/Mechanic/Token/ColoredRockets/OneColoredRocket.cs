/*
 * Rocket visual with a sprite and a trail. SetColor picks the sprite named "Rocket_", then the
 * colour's enum name, then "_One".
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token.ColoredRockets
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
