/*
 * An enemy with twice the base health and 0.7 of the usual points value that takes double from one
 * token color. The color is shown on a sprite, picked at random in Init unless already set,
 * rerolled on click, and saved to and loaded from the JSON args.
 */
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Token;
using MeldeFen.M3Line.Code;
using JetBrains.Annotations;

namespace MeldeFen.Match3.Code.M3Line.Code
{
    public class ColorWeakEnemy : EnemyController
    {
        public tk2dSprite ColorSprite;

        private TokenColor _color;

        /// <summary>
        /// The setter swaps ColorSprite's sprite, so that sprite must be assigned first.
        /// </summary>
        public TokenColor Color
        {
            set
            {
                _color = value;
                ColorSprite.SetSprite(LineControl.Instance.GetSpriteNameByColor(_color));
            }
            get { return _color; }
        }

        public override float EstimateValueMultiplier
        {
            get { return 0.7f; }
        }

        public override int GetMaxHealth(int level)
        {
            return base.GetMaxHealth(level) * 2;
        }

        public override float GetColorMultiplier(TokenColor color)
        {
            // The matching color doubles the multiplier, and any other color gives 1.
            return color == Color ? 2 : 1;
        }

        [UsedImplicitly]
        public void OnClick()
        {
            SetRandomColor();
            M3Core.Instance.UIController.OnChange();
        }

        public override void Init(int level)
        {
            base.Init(level);
            // A color loaded by LoadArgs before Init is kept; only the default value triggers a
            // random pick.
            if (Color == default(TokenColor))
                SetRandomColor();
        }

        private void SetRandomColor()
        {
            Color = AbstractColorToken.RandomColor();
        }

        public override void LoadArgs(JsonTargetArgs args)
        {
            base.LoadArgs(args);
            int c;
            args.ints.TryGetValue("color", out c);
            // A missing or zero entry keeps the current color, so the enum's zero value can't be
            // loaded.
            if (c > 0)
                Color = (TokenColor) c;
        }

        public override JsonTargetArgs GetArgs()
        {
            var args = base.GetArgs();
            // The indexer overwrites any existing color entry instead of throwing as Add would.
            args.ints["color"] = (int) Color;
            return args;
        }

        /// <summary>
        /// Unlike OnClick, this rerolls without calling the UI controller's OnChange.
        /// </summary>
        public override void OnClickInUI()
        {
            SetRandomColor();
        }
    }
}
