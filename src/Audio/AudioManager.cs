/*
 * Plays music and sound effects through three AudioSources added to this singleton: channels 0 and
 * 1 loop music, and channel 2 plays effects. Setup creates the sources once, keeps this object and
 * the tk2d UI audio object across scene loads, then applies the saved music and sound toggles.
 * Every volume is the listener volume times an on/off scale times a per-channel multiplier.
 * Background music fades in over two seconds, and a smooth stop fades every source out.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using UnityEngine;

namespace Audio
{
	public class AudioManager : AbstractLazySingleton<AudioManager>
	{
		private float _fxVolume;
		private float _musicVolume;

		/// <summary>
		/// Indices 0 and 1 are treated as music by UpdateMusicVolume, index 2 as effects by
		/// UpdateFxVolume and PlayOneShot.
		/// </summary>
		private AudioSource[] _audioSrcList;

		// simple magic: multiply global volume of music and effects by these values
		private readonly float[] _volume = { 0.3f, 0.3f, 1.0f };

		protected override void Setup()
		{
			// The null check keeps a repeated Setup from adding more AudioSources.
			if (_audioSrcList == null)
			{
				_audioSrcList = new[]
				{
					gameObject.AddComponent<AudioSource>(),
					gameObject.AddComponent<AudioSource>(),
					gameObject.AddComponent<AudioSource>()
				};
				foreach (var a in _audioSrcList)
				{
					a.playOnAwake = false;
				}
				_audioSrcList[0].loop = true;
				_audioSrcList[1].loop = true;
			}

			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(tk2dUIAudioManager.Instance.gameObject);

			EnableMusic(!State.StateHolder.Instance.Save.isMusicOff);
			EnableFx(!State.StateHolder.Instance.Save.isSoundOff);
		}

		public void PlayInBackground(int channel, AudioClip clip)
		{
			var src = _audioSrcList[channel];
			// The same clip already playing on this channel is left alone rather than restarted.
			if (clip.Equals(src.clip) && src.isPlaying)
			{
				return;
			}
			src.DOComplete(false);
			src.Stop();
			src.clip = clip;
			// The source starts silent and then fades to its target level over two seconds.
			src.volume = 0;
			src.Play();
			src.DOFade(GetVolume(channel, _musicVolume), 2f);
		}

		private float GetVolume(int channel, float volumeScale)
		{
			// For example, listener volume 1, music on and channel 0 gives 1 × 1 × 0.3 = 0.3, and
			// a disabled channel always gives 0.
			return AudioListener.volume * volumeScale * _volume[channel];
		}

		public void PlayOneShot(AudioClip clip, float volume = 1)
		{
			_audioSrcList[2].PlayOneShot(clip, volume);
		}

		public void EnableMusic(bool isEnable)
		{
			_musicVolume = isEnable ? 1 : 0;
			UpdateMusicVolume();
		}

		public void EnableFx(bool isEnable)
		{
			_fxVolume = isEnable ? 1 : 0;
			UpdateFxVolume();
		}

		private void UpdateMusicVolume()
		{
			for (var i = 0; i < 2; i++)
			{
				var src = _audioSrcList[i];
				src.volume = GetVolume(i, _musicVolume);
			}
		}

		private void UpdateFxVolume()
		{
			var fxVolume = GetVolume(2, _fxVolume);
			_audioSrcList[2].volume = fxVolume;
			// The tk2d UI audio source is set as well, so UI sounds follow the effects toggle.
			tk2dUIAudioManager.Instance.GetComponent<AudioSource>().volume = fxVolume;
		}

		public void StopAllMusic()
		{
			// This loop stops all three sources, the effects channel included.
			for (var i = 0; i < _audioSrcList.Length; i++)
			{
				var src = _audioSrcList[i];
				src.Stop();
			}
		}

		public void SmoothStopAllMusic()
		{
			foreach (var track in _audioSrcList)
			{
				var initVolume = track.volume;
				var src = track;
				// On kill, playback stops and the volume from before the fade is restored, so
				// later playback is not silent. Each fade is its source's own tween, so
				// PlayInBackground's DOComplete finishes it before the new music starts.
				track.DOFade(0, 2f).OnKill(() =>
				{
					src.Stop();
					src.volume = initVolume;
				});
			}
		}
	}
}
