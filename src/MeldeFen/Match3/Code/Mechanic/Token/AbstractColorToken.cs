/*
 * Base for tokens that carry one of six colors. Setting Color turns None into Red and re-rolls any
 * color outside the core's active count by weighted random pick. SimplySetColor skips both checks,
 * and popping reports the token to Core.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public abstract class AbstractColorToken : AbstractToken
    {
        /// <summary>
        /// Order matters: only the first Core.colors entries count as in play.
        /// </summary>
        public static readonly List<TokenColor> ColorList = new List<TokenColor>()
        {
            TokenColor.Blue, TokenColor.Green, TokenColor.Purple, TokenColor.Red, TokenColor.Yellow, TokenColor.Orange,
        };

        protected TokenColor _color = TokenColor.Red;

        /// <summary>
        /// Assigns the color as given, with no None or range check, then redraws.
        /// </summary>
        public void SimplySetColor(TokenColor color)
        {
            _color = color;
            UpdateSpriteColor();
        }

        public override TokenColor Color
        {
            get { return _color; }
            set
            {
                if (value == TokenColor.None)
                {
                    value = TokenColor.Red;
                }

                _color = value;

                // With Core.colors at 4, Yellow (index 4) and Orange (5) get re-rolled, while Red
                // (3) stays.
                if (ColorList.IndexOf(_color) >= Core.colors)
                {
                    _color = RandomColor();
                }

                UpdateSpriteColor();
            }
        }

        protected override void OnPop()
        {
            Core.OnColorTokenPopped(this);
        }

        public static TokenColor RandomColor()
        {
            var core = Singleton<M3Core>.Instance;
            // Picks only among the first core.colors entries, weighted by GetColorWeight.
            return RandomUtils.Random(ColorList.Take(core.colors), core.GetColorWeight);
        }

        protected abstract void UpdateSpriteColor();
    }
}
