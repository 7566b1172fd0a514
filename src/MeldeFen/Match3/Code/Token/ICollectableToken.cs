/*
 * Contract for pieces tied to a puzzle target type and its setup.
 */
using Assets.MeldeFen.Match3;

namespace MeldeFen.Match3.Code.Token
{
	public interface ICollectableToken
	{
		PuzzleTargetType PuzzleTargetType { get; }
		bool FitWith(AbstractToken token);
		void SetUpTarget(PuzzleTarget target);
	}
}
