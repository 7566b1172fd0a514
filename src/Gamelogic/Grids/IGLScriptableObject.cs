/*
 * Single presentation-update hook that takes a forceUpdate flag.
 */
using System;
using UnityEngine;

namespace Gamelogic.Grids
{
	[Version(1, 8, 0)]
	public interface IGLScriptableObject
	{
		void __UpdatePresentation(bool forceUpdate);
	}
}
