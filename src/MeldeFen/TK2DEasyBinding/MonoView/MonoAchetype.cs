/*
 * Base component carrying a binding Path and a ZOrder; CacheInstance records the component in a
 * shared dictionary under its game object's name when Path is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MeldeFen.TK2DEasyBinding.MonoView
{

	public class MonoAchetype : MonoBehaviour
	{
		public string Path;    
		public int ZOrder;

		/// <summary>
		/// Being static in a non-generic class, this one dictionary is shared by every subclass and
		/// read by AbstractMonoView.Instance.
		/// </summary>
		protected static Dictionary<string, MonoAchetype> CachedInstances = new Dictionary<string, MonoAchetype>();

		public virtual bool OnBackButton()
		{
			return false;
		}
		public void CacheInstance()
		{
			if (string.IsNullOrEmpty(Path))
			{
				return;
			}

			// A later component with the same object name replaces the earlier entry.
			CachedInstances[name] = this;
		}
	}
}
