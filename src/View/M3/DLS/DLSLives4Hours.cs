/*
 * DLSUnlimitedLives variant whose Minutes returns 240, four hours.
 */
using Assets.Scripts;
using DarkTonic.MasterAudio;

namespace View.M3.DLS
{
	public class DLSLives4Hours : DLSUnlimitedLives
	{
		private const int _minutes = 240;

		public override int Minutes { get { return _minutes; } }
	}
}
