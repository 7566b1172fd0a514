using Assets.Scripts;
using Assets.Scripts.Extensions;
using MeldeFen.TK2DEasyBinding.MonoView.Buttons;
using DarkTonic.MasterAudio;
using View.M3.HowToPlay.SaleHowToPlay;

namespace View.M3.DLS
{
	public class DLSLives4Hours : DLSUnlimitedLives
	{
		/// <summary>
		/// 4 hours × 60 = 240 minutes.
		/// </summary>
		private const int _minutes = 240;

		public override int Minutes { get { return _minutes; } }
	}
}
