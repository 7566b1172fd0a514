/*
 * Contract for objects that expose a LanguageSourceData through a settable property.
 */
using UnityEngine;

namespace I2.Loc
{
	public interface ILanguageSource
	{
		LanguageSourceData SourceData { get; set; }
	}
}
