/*
 * Switches a crate's sprites between their plain collection and the colored box collection. The
 * first colored call remembers Box's plain collection, and a Board2 move remembers Board2's plain
 * local position. A later Plain call uses both to restore the look. If Plain comes before any
 * colored call, or Box is null, only the sprite names change. Board3 is not handled here.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class CratePartsController : MonoBehaviour
    {
        public tk2dSprite Box;
        public tk2dSprite Board1;
        public tk2dSprite Board2;
        public tk2dSprite Board3;

        /// <summary>
        /// This is captured from Box only, on the first colored call, and is never cleared.
        /// </summary>
        tk2dSpriteCollectionData _plainBoxData;

        /// <summary>
        /// Only slot 2 is used here, and it holds Board2's plain local position.
        /// </summary>
        readonly Vector3[] _boardsPositions = new Vector3[3];

        public void SetColor(TokenColor color)
        {
            if (color == TokenColor.Plain)
            {
                if (Box != null)
                {
                    if (_plainBoxData != null)
                        Box.Collection = _plainBoxData;
                    Box.SetSprite("Box");
                }

                if (Board1 != null)
                {
                    if (_plainBoxData != null)
                        Board1.Collection = _plainBoxData;
                    Board1.SetSprite("Board1");
                }

                if (Board2 != null)
                {
                    if (_plainBoxData != null)
                    {
                        // The position is restored only when Board2 is actually leaving a
                        // different collection. This avoids a jump when it is already plain.
                        if (Board2.Collection != _plainBoxData)
                        {
                            Board2.transform.localPosition = _boardsPositions[2];
                        }
                        Board2.Collection = _plainBoxData;
                    }

                    Board2.SetSprite("Board2");
                }
            }
            else
            {
                if (Box != null)
                {
                    if (_plainBoxData == null)
                        _plainBoxData = Box.Collection;

                    // Sprite names are built from the color, so a color value C selects
                    // ColoredBox_C.
                    Box.Collection = ColoredBoxMechanicNode.Instance.Box.Collection;
                    Box.SetSprite("ColoredBox_" + color);
                }

                if (Board1 != null)
                {
                    var collection = ColoredBoxMechanicNode.Instance.Box.Collection;
                    Board1.Collection = collection;
                    Board1.SetSprite("ColoredBox_" + color + "_Board1");
                }

                if (Board2 != null)
                {
                    var collection = ColoredBoxMechanicNode.Instance.Box.Collection;
                    // The position is saved only on the plain-to-colored switch. Repeated colored
                    // calls therefore don't overwrite it with the fixed offset set below.
                    if (Board2.Collection != collection)
                    {
                        _boardsPositions[2] = Board2.transform.localPosition;
                    }
                    // Board2 gets this fixed offset in the colored layout regardless of its
                    // previous position.
                    Board2.transform.localPosition = new Vector3(3, 6 , -0.002f);
                    Board2.Collection = collection;
                    Board2.SetSprite("ColoredBox_" + color + "_Board2");
                }
            }
        }
    }
}
