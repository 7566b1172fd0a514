using System;
using UnityEngine;

namespace Assets.Scripts.View
{
    /// <summary>
    /// One button of a message: its action, text and colour, and its price icon.
    /// </summary>
    public class ButtonValues
    {
        public Action action;
        public string text;
        public Color color = Color.white;
        public bool hasPriceText;
        public string priceIconSprite;
    }
}
