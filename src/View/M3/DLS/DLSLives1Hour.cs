/*
 * DLSUnlimitedLives variant whose Minutes returns 60, one hour.
 */
using Assets.Scripts;
using DarkTonic.MasterAudio;

namespace View.M3.DLS
{
	public class DLSLives1Hour : DLSUnlimitedLives
	{
		private const int _minutes = 60;

		public override int Minutes { get { return _minutes; } }
	}
}
