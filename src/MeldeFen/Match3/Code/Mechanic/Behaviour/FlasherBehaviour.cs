/*
 * Queues the host token for activation with the core after each completed move. When activated, it
 * recolours the token with a crossfade, plays a sound and adds the token to the core's pop-attempt
 * list. Activation does nothing unless the host still occupies its grid point in the core's token
 * map and its Flasher value is above zero.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using Assets.Scripts.Utils;
using UnityEngine;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Behaviour
{
    public class FlasherBehaviour : MonoBehaviour, IActivatableMechanic
    {
        public AudioClip Flash;
        public SimpleToken HostToken;
        private M3Core _core;

        public M3Core Core
        {
            // Resolved from the singleton on first use and cached after that.
            get { return _core ?? (_core = Singleton<M3Core>.Instance); }
        }

        private void OnEnable()
        {
            Core.MoveCompletedEvent += OnMoveCompleted;
        }

        private void OnDisable()
        {
            Core.MoveCompletedEvent -= OnMoveCompleted;
        }

        private void OnMoveCompleted(string source)
        {
            Core.ReadyToActivateTokens.Add(this);
        }

        public void Activate()
        {
            var m3Core = Core;
            var point = HostToken.Point;
            var sprite = HostToken.sprite;

            AbstractToken res;
            m3Core.tokens.TryGetValue(point, out res);
            // Stops when the token at the host's point is missing or is a different token, so a
            // host that has moved or been replaced keeps its colour.
            if (res == null || !HostToken.Equals(res))
            {
                return;
            }

            if (HostToken["Flasher"] <= 0)
            {
                return;
            }

            // Draws from the first m3Core.colors entries of the colour list. The host's current
            // colour gets weight 0, so a different colour is picked.
            var newColor = AbstractColorToken.ColorList.Take(m3Core.colors)
                .Random(GetColorWeightForFlasher);

            // A copy in the old colour fades out over half a second while the host sprite fades
            // back in with the new colour. The copy is destroyed when its tween ends or is killed.
            var clone = Object.Instantiate(sprite, sprite.transform.parent);
            clone.transform.position = sprite.transform.position;
            clone.DOFade(0, 0.5f).OnKill(() => { Destroy(clone.gameObject); });

            FxUtils.SetAlpha(sprite, 0);
            HostToken.Color = newColor;
            // OnKill forces full alpha, so an interrupted fade doesn't leave the sprite partly
            // transparent.
            sprite.DOFade(1, 0.5f).OnKill(() => { FxUtils.SetAlpha(sprite, 1); });
            m3Core.SoundController.Play(Flash, 1f);

            m3Core.GoingToPopAttempt.Add(HostToken);
        }

        private int GetColorWeightForFlasher(TokenColor color)
        {
            return color == HostToken.Color ? 0 : Singleton<M3Core>.Instance.GetColorWeight(color);
        }
    }
}
