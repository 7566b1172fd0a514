/*
 * DLSUnlimitedLives variant whose Minutes returns 2880, two full days.
 */
using Assets.Scripts;
using DarkTonic.MasterAudio;

namespace View.M3.DLS
{
	public class DLSLives2Days : DLSUnlimitedLives
	{
		private const int _minutes = 2880;

		public override int Minutes { get { return _minutes; } }
	}
}
