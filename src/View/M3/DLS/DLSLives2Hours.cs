/*
 * DLSUnlimitedLives variant whose Minutes returns 120, two hours.
 */
using Assets.Scripts;
using DarkTonic.MasterAudio;

namespace View.M3.DLS
{
	public class DLSLives2Hours : DLSUnlimitedLives
	{
		private const int _minutes = 120;

		public override int Minutes { get { return _minutes; } }
	}
}
