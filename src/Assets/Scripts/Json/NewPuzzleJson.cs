using System;
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Json;

namespace Assets.Scripts.Json {

	/// <summary>
	/// A puzzle file: the board size, its holes, cells and tokens, and the level's goals, moves,
	/// colours and level-wide mechanics.
	/// </summary>
	[Serializable]
	public class NewPuzzleJson {
		public int									width, height;
		public List<NewJsonCell>					emptyCells = new List<NewJsonCell>();
		public List<NewJsonCell>					cells = new List<NewJsonCell>();
		public List<JsonToken>						tokens = new List<JsonToken>();
		public List<PuzzleTarget>					targets = new List<PuzzleTarget>();
		public int									steps;
		public int									colors;
		public Dictionary<string, JsonMechanic>		mechanics = new Dictionary<string, JsonMechanic>();
	}
}
