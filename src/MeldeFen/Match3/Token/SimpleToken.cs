/*
 * A colour token that takes its sprite from a shared id table, gets a loaded or random colour, and
 * changes how it pops while a collect-tokens target still needs its colour. In that case the base
 * despawn and tween are skipped. The token is removed from the model, credited to the target and
 * flown to the target before it goes back to the pool. The ICanFit members match and stamp targets
 * by colour.
 */
using System.Linq;
using Gamelogic.Extensions;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using JetBrains.Annotations;
using Assets.MeldeFen.Match3;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
    public class SimpleToken : AbstractColorToken, ICollectableMechanic, ICanFit
    {
        /// <summary>
        /// Shared by all simple tokens and filled once from the first sprite queried, so every
        /// later token uses that sprite's ids.
        /// </summary>
        [CanBeNull] private static int[] _spriteIds;

        public override bool CanAffectNeighbours
        {
            get { return true; }
        }

        protected override void UpdateSpriteColor()
        {
            var spriteId = GetSpriteId(sprite, _color);
            sprite.SetSprite(spriteId);
        }

        public static int GetSpriteId(tk2dBaseSprite sprite, TokenColor color)
        {
            if (_spriteIds == null)
            {
                _spriteIds = Singleton<M3Core>.Instance.Control.GetSpriteIds(sprite);
            }
            // Colours map to ids with an offset of one, so colour value 1 reads entry 0.
            return _spriteIds[(int)color - 1];
        }

        public override void InitColor(TokenColor? tokenColor)
        {
            // The stored colour is used only when colour loading is enabled and a colour is
            // supplied; otherwise a random one is drawn.
            if (Core.loadColors && tokenColor.HasValue) {
                Color = tokenColor.Value;
            } else {
                Color = RandomColor();
            }
        }

        protected override PuzzleTargetInst GetCollectableTarget()
        {
            // Gives the first collect-tokens target of this colour whose required amount still
            // exceeds the collected count, or null once all such targets are met.
            return Core.targets.FirstOrDefault(t => t.Type == PuzzleTargetType.CollectTokens
                                                    && t.tokenColor == _color
                                                    && t.amount > Core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, Color));
        }

        protected override void DespawnOnPop(Transform tr, PuzzleTargetInst collectableTarget)
        {
            // While a target is pending, nothing is despawned here; the flight sequence's kill
            // callback returns the token to the pool.
            if (collectableTarget == null)
            {
                base.DespawnOnPop(tr, null);
            }
        }

        protected override void PlayPopTween(bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
        {
            if (collectableTarget == null)
            {
                base.PlayPopTween(isCreatesBomb, tr, baseDuration, null);
                return;
            }

            // The model removal and target credit happen immediately, before the flight animation
            // starts.
            Core.RemoveTokenFromModel(Point);
            Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.SavedBlackieSound, 1f);
            Core.PuzzleValues.IncTarget(PuzzleTargetType.CollectTokens, Color, 1);

            var sequence = DOTween.Sequence();
            var pos = Core.map[Point];
            // Rises 30 units above its cell over one cell duration, then flies for eight cell
            // durations toward the target.
            sequence.Append(tr.DOLocalMove(pos + new Vector3(0, 30), Core.simulationDurationPerCell));
            var flightEndPoint = Core.GetFlightTarget(PuzzleTargetType, Color);
            sequence.Append(tr.DOMove(flightEndPoint, Core.simulationDurationPerCell * 8).SetEase(Ease.InQuad));
            // OnKill also runs when the sequence completes and is auto-killed, so the transform is
            // pooled either way.
            sequence.OnKill(() => Core.Pool.Despawn(tr));
        }
        #region ICanFit

        public PuzzleTargetType PuzzleTargetType {
            get { 
                return PuzzleTargetType.CollectTokens;
            }
        }

        public bool FitWith(PuzzleTargetInst puzzleTarget)
        {
            return puzzleTarget.tokenColor == Color;
        }

        public void SetUpTarget(PuzzleTargetInst target)
        {
            target.tokenColor = Color;
        }
        #endregion
    }
}
