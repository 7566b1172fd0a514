/*
 * Concrete snow token that takes all its behaviour from AbstractSnowToken.
 */
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class SnowToken : AbstractSnowToken { }
}
