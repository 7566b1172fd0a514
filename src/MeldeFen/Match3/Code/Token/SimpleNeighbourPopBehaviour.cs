/*
 * A neighbour-pop rule that adds its token to the pop set whenever a neighbour pops, unless that
 * token is moving.
 */
namespace MeldeFen.Match3.Code.Token
{
    public class SimpleNeighbourPopBehaviour : INeighbourPopBehaviour
    {
        private readonly AbstractToken _token;

        public SimpleNeighbourPopBehaviour(AbstractToken token)
        {
            _token = token;
        }

        public void OnNeighbourPop(System.Collections.Generic.HashSet<AbstractToken> set, System.Collections.Generic.List<AbstractToken> collateralBombs)
        {
            // A moving token is left out of this pop; collateralBombs is not touched in either
            // case.
            if (_token.IsMoving)
            {
                return;
            }

            set.Add(_token);
        }
    }
}
