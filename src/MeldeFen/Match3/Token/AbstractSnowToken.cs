/*
 * Base for non-interactive snow tokens whose layer count is the Snow mechanic value and which may
 * hold a Blackie item. Any popping neighbour adds the token to the pop set, but a normal pop
 * removes it only at the last layer. On its own pop, a held Blackie raises the Blackies target and
 * flies to its counter. HasBlackie is saved in and loaded from the JsonArgs flags.
 */
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using System.Collections.Generic;
using UnityEngine;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Utils;

namespace MeldeFen.Match3.Token
{
    public abstract class AbstractSnowToken : AbstractToken, ICanUpdateTarget
    {
        bool _hasBlackie;

        protected AbstractSnowToken() { }

        void OnEnable()
        {
            UpdateForToolbarTileViewEvent += UpdateToolbarTile;
        }

        void OnDisable()
        {
            UpdateForToolbarTileViewEvent -= UpdateToolbarTile;
        }

        void UpdateToolbarTile()
        {
            UpdateSnowView();
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            set.Add(this);
        }

        public override void Clear()
        {
            base.Clear();
            // A cleared token returns its Blackie, so a reused token starts without one.
            HasBlackie = false;
        }

        public bool HasBlackie
        {
            get
            {
                return _hasBlackie;
            }

            set
            {
                _hasBlackie = value;
				IPool pool = Core.Pool;
				if (!_hasBlackie)
                {
					// The child is found by the name Blackie given when it is spawned, so both
					// must match.
					var blackie = transform.Find("Blackie");
					if (blackie != null)
                    {
                        blackie.parent = pool.Transform; pool.Despawn(blackie);
                    }
                }
                else
                {
					var tr = pool.Spawn(
									AbstractMechanicNode<SnowMechanicNode>
									.Instance.ItemInSnow
									);
                    tr.name = "Blackie";
					var sprite = tr.GetComponent<tk2dBaseSprite>();
                    // Random.Range with integer bounds returns 1 to 3, picking one of three
                    // sprites.
                    sprite.SetSprite("BlackieInSnow" + Random.Range(1, 4));

                    FxUtils.SetAlpha(sprite, 1f);
                    tr.parent = transform; tr.ResetScale();
                    tr.localPosition = new Vector3(0f, 0f, -0.15f);
                }
            }
        }

        public virtual void UpdateSnowView()
        {
            GetMechanic<SnowIntMechanic>("Snow").UpdateSnowView();
        }

        public override bool CanBeRemovedByThisPop
        {
            // With Snow at 2 or 3 a normal pop cannot remove the token; at 1 or below it can, and
            // a tractor pop always can.
            get { return this["Snow"] <= 1 || popContext.byTractor; }
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // Snow is clamped to 1..3 even with no args, so 0 becomes 1 and 5 becomes 3.
            this["Snow"] = Mathf.Clamp(this["Snow"], 1, 3);

            // With no flags the Blackie keeps its current state and the view is not refreshed.
            if (args == null || args.flags.IsEmpty()) return;

            HasBlackie = args.flags["HasBlackie"];
            UpdateSnowView();
        }

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.flags.Add("HasBlackie", HasBlackie);
            return args;
        }

        protected override void OnPop()
        {
            BlackieFlight();
        }

        void BlackieFlight()
        {
            if (!HasBlackie) return;
            var blackie = transform.Find("Blackie");
            if (blackie == null) return;

            Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.SavedBlackieSound, 1f);
            Core.PuzzleValues.IncTarget(PuzzleTargetType.Blackies, TokenColor.All, 1);

            Core.UpdateTargetsView();
            var seq = DOTween.Sequence();

            blackie.parent = null;
            blackie.SetLocalZ(-5f);
            // The sequence rises 50 units in 0.3 s, flies to the counter in 1.5 s easing in, then
            // fades out in 0.2 s, 2.0 s in all.
            seq.Append(
                blackie.DOBlendableLocalMoveBy(new Vector3(0f, 50f, -5f), 0.3f)
                );

            Vector3 target = Core.GetFlightTarget(PuzzleTargetType, TokenColor.All);
            seq.Append(
                blackie.DOMove(target, 1.5f).SetEase(Ease.InQuad)
                );

            seq.Append(
                blackie.GetComponent<tk2dBaseSprite>().DOFade(0f, 0.2f)
                );

            // The Blackie goes back to the pool when the sequence is killed, which DOTween does by
            // default once it completes.
            seq.OnKill(() =>
            {
                Core.Pool.Despawn(blackie);
            });
        }

        PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Blackies; }
        }

        public void UpdateTarget()
        {
            if (!HasBlackie) return;
            M3EditorUtils.UpdateTarget(PuzzleTargetType.Blackies, true, true, false);
        }

        public bool CanChangeCollectableNumber
        {
            get { return CanChange; }
        }

        /// <summary>
        /// False here, so CanChangeCollectableNumber is false unless a subclass overrides this.
        /// </summary>
        protected virtual bool CanChange
        {
            get { return false; }
        }
    }
}
