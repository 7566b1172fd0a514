/*
 * Shuffle controller without animation: each token is placed at its cell position at once, and
 * start and completion do nothing.
 */
using Assets.MeldeFen.Common.Utils;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Shuffle {
    public class SilentShuffleController : SimpleSingleton<SilentShuffleController>, IShuffleController {
        public void OnShuffleStart() {
        }

        public void MoveToken(AbstractToken token) {
            token.transform.localPosition = Singleton<M3Core>.Instance.map[token.Point];
        }

        public void OnShuffleComplete() {
        }
    }
}
