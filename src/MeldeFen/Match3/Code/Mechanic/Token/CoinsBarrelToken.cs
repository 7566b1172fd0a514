/*
 * Barrel token whose Key is "coins"; everything else is inherited.
 */
using Gamelogic.Extensions.Algorithms;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
	public class CoinsBarrelToken : AbstractBarrelToken
    {
		public override string Key {
			get {
				return "coins";
			}
		}

    }
}
