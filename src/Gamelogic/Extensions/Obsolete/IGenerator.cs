using System;

namespace Gamelogic.Extensions.Obsolete
{
	/// <summary>
	/// Denotes a generic generator.
	/// </summary>
	/// 
	/// <remarks>
	/// 	See the topic <i>Generators</i> in the manual for more information.
	/// </remarks>
	[Version(1, 2, 0)]
	[Obsolete("Use the static functions in Gamelogic.Generators.Generator instead.")]
	public interface IGenerator
	{
		#region Interface methods

		/// <summary>
		/// Moves to the next value of the generator.
		/// </summary>
		/// <returns>The value of the generator before the next value is computed.</returns>
		object Next();
		#endregion
	}

	/// <summary>
	/// out T makes the interface covariant, so an IGenerator&lt;string&gt; can be used as an
	/// IGenerator&lt;object&gt;.
	/// </summary>
	[Version(1, 2, 0)]
	[Obsolete("Use the static functions in Gamelogic.Generators.Generator instead.")]
	public interface IGenerator<out T> : IGenerator
	{
		/// <summary>
		/// Moves to the next value of the generator.
		/// </summary>
		/// <returns>The value of the generator before the next value is computed.</returns>
		new T Next();
	}
}
