/*
 * Grid builder contract that adds a presentation update taking a forceUpdate flag.
 */
using UnityEngine;

namespace Gamelogic.Grids
{
	public interface ITileGrid<TPoint> : IGridBuilderBase
	{
		void __UpdatePresentation(bool forceUpdate);
	}
}
