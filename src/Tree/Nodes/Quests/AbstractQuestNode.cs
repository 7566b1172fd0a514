/*
 * Keeps a list of prefab transforms. FindByName returns the first one whose name matches exactly,
 * and First throws when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tree.Nodes.Quests
{
	public class AbstractQuestNode : MonoBehaviour
	{
		public List<Transform> Prefabs;

		public Transform FindByName(string prefabName)
		{
			return Prefabs.First(tr => tr.name.Equals(prefabName));
		}
	}
}
