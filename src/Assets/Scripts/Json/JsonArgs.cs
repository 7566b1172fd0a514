using System;
using System.Collections.Generic;

namespace Assets.Scripts.Json {

	/// <summary>
	/// Saved arguments of a token, cell or challenge. The dictionaries start empty, so callers can
	/// fill them with collection initialisers.
	/// </summary>
	[Serializable]
	public class JsonArgs {
		public Dictionary<string, int>							ints = new Dictionary<string, int>();
		public Dictionary<string, bool>							flags = new Dictionary<string, bool>();
		public Dictionary<string, string>						strings = new Dictionary<string, string>();
		public Dictionary<string, Dictionary<string, int>>		mechArgs = new Dictionary<string, Dictionary<string, int>>();
	}
}
