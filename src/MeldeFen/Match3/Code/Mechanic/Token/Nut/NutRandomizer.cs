/*
 * Picks one of two nut sprites when the object starts; with ints, Random.Range(1, 3) yields 1 or
 * 2.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using System;
using tk2dRuntime.TileMap;
using UnityEngine;
using Random = UnityEngine.Random;

namespace MeldeFen.Match3.Code.Mechanic.Token.Nut
{
    public class NutRandomizer : MonoBehaviour
    {
        public tk2dSprite Sprite;

        void Start()
        {
            Sprite.SetSprite("Nut2_" + Random.Range(1, 3));
        }
    }
}
