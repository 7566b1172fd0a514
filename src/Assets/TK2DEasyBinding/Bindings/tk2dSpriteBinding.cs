/*
 * Sets the frame of the tk2dBaseSprite on this GameObject from a string of the form "spriteName"
 * or "spriteName,collectionName", and can then square its size. Collections are found by name
 * through the static GetCollectionDataFunc, which all instances share.
 */
using System;
using Assets.TK2DEasyBinding.Extensions;
using UnityEngine;

namespace Assets.TK2DEasyBinding.Bindings
{
    public class tk2dSpriteBinding : tk2dBinding
    {
        /// <summary>
        /// The size that AdjustSizeToSquare is given when IsForcedSize is set.
        /// </summary>
        public int    side = 70;

        public bool   IsForcedSize;

        [NonSerialized]
        protected     tk2dBaseSprite                    sprite;
        public static Func<string, tk2dSpriteCollectionData>  GetCollectionDataFunc;


        public override void Init()
        {
            sprite = GetComponent<tk2dBaseSprite>();
        }

        public override void Set(object value)
        {
            Set((string) value);
        }

        public void Set(string  value)
        {
            // Null or empty leaves the sprite as it is.
            if(string.IsNullOrEmpty(value)) return;
            // Parts are not trimmed, and anything after the second comma is ignored. "coin,items"
            // gives sprite "coin" and collection "items", while "coin, items" gives collection "
            // items".
            var aValues      = value.Split(',');
            var aSpriteName  = aValues[0];
            var aCollection  = aValues.Length > 1 ? aValues[1] : null;
            tk2dSpriteCollectionData aCollectionData = null;
            // If no lookup function is set, the collection part is ignored and the name is looked
            // up in the current collection.
            if (!string.IsNullOrEmpty(aCollection) && GetCollectionDataFunc != null)
            {
                aCollectionData = GetCollectionDataFunc(aCollection);
                // An unknown collection logs a warning and changes nothing.
                if(aCollectionData == null)
                {
                    Debug.LogWarning("[V Warning] Sprite collection is null for " + aCollection);
                    return;
                }
                // If the collection matches the current one, it is treated as no switch and goes
                // through the name check below.
                if (aCollectionData.Equals(sprite.Collection))
                    aCollectionData = null;
            }
            if (aCollectionData != null)
            {
                sprite.SetSprite(aCollectionData, aSpriteName);
            }
            else 
            {
                // -1 is returned when the name is not found, and then the sprite and its size stay
                // as they are.
                var aSpriteId = sprite.Collection.GetSpriteIdByName(aSpriteName, -1);
                if (aSpriteId < 0)
                    return;
                sprite.SetSprite(aSpriteName);
            }
            if (IsForcedSize)
                sprite.AdjustSizeToSquare(side);
        }
    }
}
