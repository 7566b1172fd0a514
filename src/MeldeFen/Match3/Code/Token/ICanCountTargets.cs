/*
 * Declares a one-method contract for types that report an integer count of targets.
 */
namespace MeldeFen.Match3.Code.Token
{
	public interface ICanCountTargets
	{
		int CountTargets();
	}
}
