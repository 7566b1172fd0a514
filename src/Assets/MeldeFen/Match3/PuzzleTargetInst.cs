using MeldeFen.Match3.Token;

namespace Assets.MeldeFen.Match3 {

	/// <summary>
	/// A level goal in play: its kind, the count required and the colour it applies to.
	/// </summary>
	public class PuzzleTargetInst {
		public PuzzleTargetType			type;
		public int						amount;
		public TokenColor				tokenColor;

		public virtual PuzzleTargetType Type => type;
	}
}
