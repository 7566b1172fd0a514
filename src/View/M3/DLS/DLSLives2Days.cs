using Assets.Scripts;
using Assets.Scripts.Extensions;
using MeldeFen.TK2DEasyBinding.MonoView.Buttons;
using DarkTonic.MasterAudio;
using View.M3.HowToPlay.SaleHowToPlay;

namespace View.M3.DLS
{
	public class DLSLives2Days : DLSUnlimitedLives
	{
		/// <summary>
		/// 48 hours × 60 = 2880 minutes.
		/// </summary>
		private const int _minutes = 2880;

		public override int Minutes { get { return _minutes; } }
	}
}
