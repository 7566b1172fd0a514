/*
 * Serializable record of one puzzle goal: its type, required amount, token color and extra
 * argument list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Json;
using MeldeFen.Match3.Token;


namespace Assets.MeldeFen.Match3 {

	[Serializable]
	public class PuzzleTarget {
		public PuzzleTargetType			type;
		public int						amount;
		public TokenColor				tokenColor;
		public List<JsonTargetArgs>		argsList = new List<JsonTargetArgs>();
	}
}
