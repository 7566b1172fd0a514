using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Token
{
	/// <summary>
	/// A token made from a longer match that blows up the cells around it when it pops.
	/// </summary>
	public abstract class AbstractBomb : AbstractToken
	{
		public override bool IsBomb
		{
			get { return true; }
		}
	}
}
