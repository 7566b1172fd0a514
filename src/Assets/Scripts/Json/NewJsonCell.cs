/*
 * A puzzle file's cell or hole: its position and saved arguments.
 */
using System;

namespace Assets.Scripts.Json {

	[Serializable]
	public class NewJsonCell {
		public int			x, y;
		public JsonArgs		args;
	}
}
