using System;
using MeldeFen.Match3.Token;

namespace Assets.Scripts.Json {

	/// <summary>
	/// A token of a puzzle file: its cell, its class name and colour as stored.
	/// </summary>
	[Serializable]
	public class JsonToken {
		public int			x, y;
		public string		name;
		public int			color;
		public JsonArgs		args;

		public TokenColor? GetColorObj() {
			return (TokenColor) color;
		}
	}
}
