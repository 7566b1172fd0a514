/*
 * Plays sound clips through the core UI controller at 0.6 times the requested volume. Each clip is
 * throttled on its own, so repeats within 800000 ticks (80 ms) are dropped. Pop sounds pick the
 * explosion clip for bombs and the token pop clip otherwise.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable IDE1006 // Naming Styles

namespace MeldeFen.Match3.Code
{
    public class M3SoundController : MonoBehaviour
    {
        public AudioSource Source;
        
        /// <summary>
        /// Holds the last play time of each clip in DateTime ticks. It only grows, because one key
        /// is kept per distinct clip.
        /// </summary>
        private readonly Dictionary<AudioClip, long> _timers = new Dictionary<AudioClip, long>();

        public void Play(AudioClip audioClip, float volume = 1f)
        {
            var now = DateTime.Now.Ticks;
            // A clip that has not been played yet leaves lastDate at 0, so the throttle check
            // passes on its first play.
            _timers.TryGetValue(audioClip, out var lastDate);

            if (DateTime.Now.Ticks - lastDate < 800000)
                return;

            // The volume is scaled here, so for example a volume of 1 plays at 0.6.
            Singleton<M3Core>.Instance.UIController.PlayOneShot(audioClip, volume * 0.6f, 0);
            // The time is recorded only after a play, so dropped calls do not extend the quiet
            // window.
            _timers[audioClip] = now;
        }
        
        public void PlayPop(AbstractToken first)
        {
            if (first.IsBomb)
                Play(CellMechanicNode.Instance.Explosion);
            else
                Play(CellMechanicNode.Instance.TokenPopSound);
        }
    }
}
