/*
 * DLSUnlimitedLives variant whose Minutes returns 1440, one full day.
 */
using Assets.Scripts;
using DarkTonic.MasterAudio;

namespace View.M3.DLS
{
	public class DLSLives1Day : DLSUnlimitedLives
	{
		private const int _minutes = 1440;

		public override int Minutes { get { return _minutes; } }
	}
}
