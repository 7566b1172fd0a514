namespace Gamelogic.Extensions.Algorithms
{
	/// <summary>
	/// Denotes a generic generator. Note that these are not enumerators.
	/// </summary>
	[Version(2, 0, 0)]
	public interface IGenerator
	{
		/// <summary>
		/// Untyped access to the current value, which the typed interface hides with its own
		/// Current.
		/// </summary>
		object Current { get; }

		/// <summary> 
		/// Moves forward one step.
		/// </summary>
		void MoveNext();

		/// <summary> Creates a copy of this generator, restarted at its initial state.
		/// </summary>
		/// <returns>A copy of this generator primed at its initial state.</returns>
		IGenerator CloneAndRestart();
	}

	/// <summary>
	/// Denotes a generic generator. Note that these are not enumerators.
	/// </summary>
	[Version(2, 0, 0)]
	public interface IGenerator<out TResult> : IGenerator
	{
		/// <summary>
		/// This Current hides the untyped one, and both should return the same value.
		/// </summary>
		new TResult Current { get; }

		/// <summary>
		/// The typed CloneAndRestart hides the base one, so callers keep TResult without casting.
		/// </summary>
		new IGenerator<TResult> CloneAndRestart();
	}
}
