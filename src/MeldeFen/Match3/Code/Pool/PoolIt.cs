/*
 * Attribute for fields, carrying a settable Preload count.
 */
using System;


namespace MeldeFen.Match3.Code.Pool {
	[AttributeUsage(AttributeTargets.Field)]
	public class PoolIt : Attribute {
		public PoolIt() {
		}

		public int Preload {
			get;
			set;
		}
	}
}
