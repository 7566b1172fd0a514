/*
 * Base for mechanics bound to a single token, which is set once at construction.
 */
namespace MeldeFen.Match3.Code.Mechanic
{
    using MeldeFen.Match3.Code.Token;

    public abstract class AbstractTokenMechanic : AbstractMechanic
    {
        protected readonly AbstractToken Token;

        protected AbstractTokenMechanic(AbstractToken token) {
            Token = token;
        }
    }
}
