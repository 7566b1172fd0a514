/*
 * Models a jar that starts empty, takes the colour of a neighbour whose pop reaches it, and from
 * then on is destroyed only by a pop of that colour or by certain bonuses. OnNeighbourPop records
 * the popping neighbour and adds the jar to the pop set. OnPop copies that neighbour's colour into
 * the jar, and CanBeRemovedByThisPop decides whether the filled jar goes. PlayPopTween then counts
 * the jar toward its target and flies it off. Every write to Color redraws the sprite.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class JamJarToken : AbstractToken, ICollectableMechanic, ICanUpdateTarget
    {
        /// <summary>
        /// TokenColor.All marks an empty jar; Clear sets it and IsFilled tests for it.
        /// </summary>
        private TokenColor _color;
        /// <summary>
        /// The neighbour whose pop reached this jar, kept from OnNeighbourPop until OnPop reads it
        /// and resets it to null.
        /// </summary>
        private AbstractToken _token;

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.JamJar; }
        }
        
        public TokenColor Color
        {
            get { return _color; }
            set
            {
                _color = value;
                UpdateSprite();
            }
        }
        
        /// <summary>
        /// Empty jars show the neutral sprite; filled ones append the colour's enum name to the
        /// same prefix.
        /// </summary>
        private void UpdateSprite()
        {
            if (!IsFilled)
            {
                sprite.SetSprite("ColorChanger2_Neutral");
            }
            else
            {
                sprite.SetSprite("ColorChanger2_" + Color);
            }
        }

        /// <summary>
        /// The jar remembers the neighbour and joins the pop set only when IsFree; otherwise this
        /// pop passes it by.
        /// </summary>
        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            if (!IsFree)
            {
                return;
            }

            _token = token;
            set.Add(this);
        }

        protected override void OnPop()
        {
            // A filled jar keeps its colour, so a second neighbour pop never recolours it; the
            // neighbour is dropped all the same.
            if (IsFilled)
            {
                _token = null;
                return;
            }
            
            if (_token == null)
            {
                return;
            }

            // Example: an empty jar beside a popping token of colour C becomes filled with C, and
            // the setter swaps in the matching sprite.
            Color = _token.Color;
            _token = null;
        }

        /// <summary>
        /// Counts one JamJar target under TokenColor.All and removes the jar from the model before
        /// the flight starts; the -70 tilt is undone in the completion callback because the
        /// transform goes back to the pool for reuse.
        /// </summary>
        protected override void PlayPopTween(bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
        {
            Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All, 1);
            Core.RemoveTokenFromModel(Point);
            Core.SoundController.Play(Node.AbstractMechanicNode<Node.CellMechanicNode>.Instance.SavedBlackieSound, 1f);

            sprite.transform.SetLocalRotationZ(-70);
            tr.DOSimpleBezierPath(Core.GetFlightTarget(PuzzleTargetType, TokenColor.All), true, 1.5f).setOnComplete(() =>
            {
                sprite.transform.SetLocalRotationZ(0);
                Core.Pool.Despawn(tr);
            });
        }

        public override bool CanBeRemovedByThisPop
        {
            get
            {
                // && binds tighter than ||, so an empty jar is never removed. A filled one goes if
                // the popping neighbour shares its colour, if a normal bomb hosts the pop, if a
                // rainbow hosts it with the jar's colour, or if a smart rocket, a pickaxe or a
                // double rainbow causes it.
                return IsFilled && (_token != null && _token.Color == Color ||
                                        popContext.host != null && popContext.host.IsNormalBomb ||
                                        popContext.host != null && popContext.host is RainbowToken && popContext.Color == Color ||
                                        popContext.bySmartRocket || popContext.byPickaxe || popContext.isDoubleRainbow);
            }
        }

        public bool IsFilled
        {
            get { return Color != TokenColor.All; }
        }

        public override void Clear()
        {
            base.Clear();
            // Resetting through the setter empties the jar and restores the neutral sprite for
            // pooled reuse.
            Color = TokenColor.All;
        }
        
        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType, true, true);
        }
        
        public bool CanChangeCollectableNumber { get { return false; } }
    }
}
