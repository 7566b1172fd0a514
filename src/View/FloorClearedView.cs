/*
 * Shows a floor-cleared banner. Open stores the reward options, plays a sound, resets the text to
 * visible, then punches the text and grows the chest background. Close fades the text and
 * deactivates the object when that fade ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using Audio;
using UnityEngine;
using UnityEngine.UI;
using View.M3.DLS;
using Items.Common;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Random = UnityEngine.Random;

namespace View
{
	public class FloorClearedView : MonoBehaviour
	{
		public TextMeshPro Text;
		public tk2dUIItem Chest;
		public List<DLSProduct> Prizes;
		public DLSProduct BigPrize;
		bool _skipNewRoomAvailableMsg;
		private RewardProps rewardProps;
		public AudioClip HappySound;

		private void OnClick()
		{
			Close();
		}

		public void Close()
		{
			// OnKill also fires if the fade is cut short, so the object is hidden either way.
			Text.DOFade(0, 0.45f).OnKill(() => gameObject.SetActive(false));
		}

		public void Open(bool skipNewRoomAvailableMsg = true)
		{
			Open(new RewardProps
			{
				skipNewRoomAvailableMsg = skipNewRoomAvailableMsg
			});
		}



		public class RewardProps
		{
			public bool skipNewRoomAvailableMsg;
			public string localizeTerm;
			public bool getBigPrize;
		}
		public void Open(RewardProps props)
		{
			rewardProps = props;
			AbstractLazySingleton<AudioManager>.Instance.PlayOneShot(HappySound, 0.5f);
			_skipNewRoomAvailableMsg = props.skipNewRoomAvailableMsg;
			// The zero-duration fade restores full alpha, which a previous Close left at 0.
			Text.DOFade(1, 0);
			gameObject.SetActive(true);
			var bg = Chest.transform.Find("Bg");
			// The background starts at 0.8 scale. It grows to 1.5 only after the 1 s text punch,
			// so the whole sequence lasts 2 s.
			bg.localScale = Vector3.one * 0.8f;
			var s = DOTween.Sequence();
			s.Append(Text.transform.DOPunchScale(new Vector3(0.3f, 0.0f), 1f, 10, 1));
			s.Append(bg.DOScale(Vector3.one * 1.5f, 1f));
		}
	}
}
