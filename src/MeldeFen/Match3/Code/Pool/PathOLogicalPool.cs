/*
 * Adapts the IPool interface to a PoolManager pool registered as "Common", passing spawn, despawn
 * and transform requests through to it, while the recycle-bin methods leave their arguments
 * untouched.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace MeldeFen.Match3.Code.Pool
{
	internal class PathOLogicalPool : IPool
	{
		#region Variables
		#endregion //Variables

		#region Functions
		#region Public
		public PathOLogicalPool()
		{
		}

		public Transform Spawn(Transform prefab)
		{
			// The pool is looked up by its fixed key on every call rather than cached, so all
			// three members reach whichever pool is registered as "Common" at that moment.
			return PoolManager.Pools["Common"].Spawn(prefab);
		}

		public void Despawn(Transform transform)
		{
			PoolManager.Pools["Common"].Despawn(transform);
		}

		public void AddRecycleBin(Transform prefab, List<TrashManRecycleBin> recycleBins, int preload)
		{
		}

		public void ClearRecycleBins(List<TrashManRecycleBin> recycleBins)
		{
		}

		public Transform Transform
		{
			get
			{
				return PoolManager.Pools["Common"].transform;
			}
		}
		#endregion //Public
		#endregion //Functions
	}
}
