/*
 * Animates a board reshuffle. OnShuffleStart opens a DOTween sequence, suspends M3Core's shake
 * waiting and shows a floating notice. MoveToken joins one slide per token so all of them move
 * together. OnShuffleComplete appends a callback that restores waiting. OnShuffleStart must come
 * first, since the other two use the sequence without a null check.
 */
using Assets.MeldeFen.Common.Utils;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Shuffle {
    public class FxShuffleController : SimpleSingleton<FxShuffleController>, IShuffleController {
        private Sequence reshuffleSeq;

        public void OnShuffleStart() {
            var core = Singleton<M3Core>.Instance;
            core.disableWaitingForShake = true;
            // Any sequence still running is killed before a new one is built.
            reshuffleSeq?.Kill();
            reshuffleSeq = DOTween.Sequence();
            reshuffleSeq.OnKill(() => {
                reshuffleSeq = null;
            });
            FxUtils.ShowFloatingText(core.LocalizationProvider.Get("no_moves_reshuffle"), default(Vector3),
                MeldeFen.Match3.Code.Mechanic.Node.AbstractMechanicNode<Mechanic.Node.CellMechanicNode>.Instance.Text);
        }

        public void MoveToken(AbstractToken freeToken) {
            var core = Singleton<M3Core>.Instance;

            // Duration scales with simulationDurationPerCell against 0.187, so a value of 0.187
            // gives a one-second slide.
            reshuffleSeq.Join(freeToken.transform.DOLocalMove(core.map[freeToken.Point], 1f * core.simulationDurationPerCell / 0.187f));
        }

        public void OnShuffleComplete() {
            reshuffleSeq.AppendCallback(() => {
                MonoBehaviour.print("Reshuffle complete!");
                Singleton<M3Core>.Instance.disableWaitingForShake = false;
                reshuffleSeq = null;
            });
        }

        public void Clear() {
            reshuffleSeq?.Kill();
            Singleton<M3Core>.Instance.disableWaitingForShake = false;
        }
    }
}
