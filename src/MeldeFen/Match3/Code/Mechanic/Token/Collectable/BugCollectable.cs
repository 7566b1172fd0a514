/*
 * Resolves its collectable on each read by scanning the core's tokens for the first BugsJarToken.
 * First throws InvalidOperationException when no jar is present.
 */
using System.Linq;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class BugCollectable : UnityEngine.MonoBehaviour, IColleclableHolder
    {
        public ICollectableMechanic Collectable
        {
            get
            {
                return
                    Gamelogic.Extensions.Singleton<M3Core>.Instance.tokens.Values
                        .OfType<BugsJarToken>()
                        .First();
            }
        }
    }
}
