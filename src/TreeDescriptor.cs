/*
 * Floor layout data, with helpers that pick the apparel for the next character and the floor
 * listed above a room.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;
using Tree;
using UnityEngine;

public class TreeDescriptor
{
	public Dictionary<string, FloorDescriptor> __FLOORS;
	public string[] FLOORS;
	public int[] FLOORS_SEQ;
	public int[] ApparelSeq;

	public int GetNewApparelIndex()
	{
		var blackies = Singleton<TreeView>.Instance.Blackies.Count;
		// With 3 characters the index is 2, clamped to the apparel count. ApparelSeq, when set,
		// remaps that index.
		var clamped = Mathf.Clamp(blackies - 1, 0, Singleton<TreeView>.Instance.Apparels.Length - 1);
		return ApparelSeq == null ? clamped : ApparelSeq[clamped];
	}

	public string GetUpper(string roomKey)
	{
		var index = System.Array.IndexOf(FLOORS, roomKey);
		// Yields null both for an unknown key (index -1) and for the first floor (index 0).
		return index <= 0 ? null : FLOORS[index - 1];
	}
}
