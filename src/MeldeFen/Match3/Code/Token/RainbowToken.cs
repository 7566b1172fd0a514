using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Token
{
    /// <summary>
    /// A bomb of every colour: swapped with a token of a colour it takes every token of that
    /// colour, and swapped with another rainbow it takes the whole board.
    /// </summary>
    public class RainbowToken : AbstractToken
    {
        public override bool IsBomb
        {
            get { return true; }
        }

        public override bool IsRainbow
        {
            get { return true; }
        }

        public static bool CanMatchWith(AbstractToken token)
        {
            return token.Color != TokenColor.None && token.IsInteractiveAndFree;
        }

        public HashSet<AbstractToken> SelectRainbowVictims(AbstractToken token)
        {
            return new HashSet<AbstractToken>(Core.tokens.Values.Where(t =>
                (token.IsRainbow || t.Color == token.Color) && !t.IsMoving && !t.IsImmuneToBombs));
        }
    }
}
