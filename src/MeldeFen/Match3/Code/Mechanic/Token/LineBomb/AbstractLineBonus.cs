/*
 * Holds the shared state of the levelled colour bonuses. That state is a colour plus a level,
 * which is clamped between MinLevel and the subclass's MaxLevel and shown in Text. Both values are
 * saved to and loaded from JsonArgs under "color" and "lineBombLevel". Subclasses set MaxLevel and
 * mostly draw their own sprites.
 */
using MeldeFen.Match3.Code.Component.View;

using MeldeFen.Match3.Token;
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Json;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public abstract class AbstractLineBonus : AbstractColorToken
    {
        public const int MinLevel = 1;
        protected abstract int MaxLevel { get; }
        public tk2dTextMesh Text;
        public tk2dSprite Symbol;
        /// <summary>
        /// Starts at 1 and changes only through Level, which keeps it in range.
        /// </summary>
        private int _level = 1;

        public int Level
        {
            get { return _level; }
            set
            {
                // Every write, including ++ and -- from the shift handlers, is clamped: with
                // MaxLevel 6, writing 7 stores 6 and writing 0 stores 1.
                _level = Mathf.Clamp(value, MinLevel, MaxLevel);
                Text.text = _level.ToString();
            }
        }

        public override void InitColor(TokenColor? tokenColor)
        {
            // A supplied colour is used only when the core loads colours; otherwise a random
            // colour is drawn, even if one was passed.
            if (Core.loadColors && tokenColor != null)
            {
                Color = tokenColor.Value;
            }
            else
            {
                Color = RandomColor();
            }
        }

        protected override void UpdateSpriteColor()
        {
            int index = SimpleToken.GetSpriteId(sprite, _color);
            sprite.SetSprite(index);
        }

        public override void Clear()
        {
            base.Clear();
            Level = MinLevel;
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // With no ints or no "color" key nothing is loaded, and both colour and level keep
            // their values.
            if (args == null || args.ints.IsEmpty())
            {
                return;
            }

            if (!args.ints.ContainsKey("color"))
            {
                return;
            }

            Color = (TokenColor)(args.ints["color"]);

            int val;
            // A missing "lineBombLevel" leaves val at 0, which the Level setter raises to
            // MinLevel.
            args.ints.TryGetValue("lineBombLevel", out val);
            Level = val;
        }

        public override JsonArgs GetArgs()
        {
            JsonArgs args = base.GetArgs();
            args.ints.Add("color", (int)Color);
            args.ints.Add("lineBombLevel", Level);
            return args;
        }

        public override void OnShiftPlus()
        {
            Level++;
        }

        public override void OnShiftMinus()
        {
            Level--;
        }
    }
}
