/*
 * Named integer and string arguments, serializable; both dictionaries start empty on construction.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Json {

	[Serializable]
	public class JsonTargetArgs {
		public Dictionary<string, int>		ints = new Dictionary<string, int>();
		public Dictionary<string, string>	strings = new Dictionary<string, string>();
	}
}
