/*
 * Abstract nut token that does not respond to interaction and cannot move. It has a level from 0
 * to Max and is drawn with the nut prefab for its current level. A pop next to it adds it to the
 * same pop set. Each pop lowers a positive level with a crack sound. A pop at level 0 counts
 * toward the puzzle target, hides the "Nut" child and flies a pooled nut copy to the target. The
 * level is saved as "NutLevel". Subclasses swap prefabs, sounds, Max and target type through the
 * virtual properties.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Mechanic.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Extensions.Singleton;
using UnityEngine;

namespace MeldeFen.Match3.Mechanic.Token
{
    public abstract class AbstractNutToken : MeldeFen.Match3.Code.Token.AbstractToken
				                           , Code.Token.ICanUpdateTarget
				                           , ICollectableMechanic
				                           , ICanChangeLevelMechanic
    {
		private void OnEnable()
		{
			UpdateForToolbarTileViewEvent += UpdateToolbarTile;
		}

		private void OnDisable()
		{
			UpdateForToolbarTileViewEvent -= UpdateToolbarTile;
		}
        /// <summary>
        /// Max 3 gives ValuesLimit 4 and levels 0..3, so Nuts must hold one prefab per level.
        /// </summary>
        protected virtual int Max{get { return 3; }}

	    private void UpdateToolbarTile()
		{
			UpdateNutView();
		}

        private int _intValue;
        public int IntValue
        {
            get { return _intValue; }
            // Every assignment redraws the nut, even when the value doesn't change.
            set
            {
                _intValue = value;
                UpdateNutView();
            }
        }
        public override bool IsInteractive
        {
            get { return false; }
        }

        public override bool IsFixed
        {
            get { return true; } 
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
		{
			// Any neighbouring pop pulls this nut into the same pop set, so adjacent matches wear
			// it down.
			set.Add(this);
		}

        protected virtual Transform[] Nuts { get { return MechanicNode<NutMechanicNode>.Instance.Nuts; } }
		private void UpdateNutView()
		{
			IPool pool = M3Core.Instance.Pool;
			// The old level's nut is returned to the pool before the one for the new level is
			// spawned.
			if (parts.ContainsKey("nut"))
			{
				pool.Despawn(parts["nut"]);
				parts.Remove("nut");
			}

			if (!parts.ContainsKey("nut"))
			{
				// IntValue indexes Nuts directly, so it must be within the array's bounds.
				var nut = pool.Spawn(Nuts[IntValue]);
				nut.parent = transform;
				nut.ResetScale();
				nut.localPosition = new Vector3(0, 0, -0.3f);
				parts.Add("nut", nut);
			}
		}

		public override bool CanBeRemovedByThisPop
		{
			// The token can be removed only once its level has reached 0.
			get { return IntValue <= 0;}
		}

        protected virtual Transform Nut { get { return MechanicNode<NutMechanicNode>.Instance.Nut; } }
        protected virtual AudioClip NutCrackSound { get { return MechanicNode<NutMechanicNode>.Instance.NutCrackSound; } }
		protected override void OnPop()
		{
			ShowDebrisTween(MechanicNode<NutMechanicNode>.Instance.WoodDebris);
			// With level 2, the first two pops drop it to 1 and then 0 with crack sounds, and the
			// next pop takes the completion branch.
			if (_intValue > 0)
			{
                IntValue--;
                Core.SoundController.Play(NutCrackSound);
			}
            else
            {
                Core.SoundController.Play(MechanicNode<NutMechanicNode>.Instance.NutCrackFullSound);

                Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All, 1);
                Core.SoundController.Play(MechanicNode<CellMechanicNode>.Instance.SavedBlackieSound);

                // The child named "Nut" is hidden so the flying copy stands in for it; Clear shows
                // it again.
                var nutTransform = transform.Find("Nut");
                nutTransform.gameObject.SetActive(false);
                var nut = Core.Pool.Spawn(Nut);
                nut.position = nutTransform.position;

                var target = Core.GetFlightTarget(PuzzleTargetType, TokenColor.All);

                float duration = 1.5f;

                // OnKill returns the flying nut to the pool when the 1.5-second move ends or is
                // killed.
                nut.DOMove(target, duration).OnKill(() => Core.Pool.Despawn(nut));

            }
		}

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.ints.Add("NutLevel", IntValue);
            return args;
        }
        

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // A fresh level of 0 is raised to 1 first, and stays there if there are no args or the
            // int list is empty.
            IntValue = Mathf.Clamp(IntValue, 1, ValuesLimit);
		    
            if ( args == null || args.ints.IsEmpty() ) return;
		    IntValue = args.ints["NutLevel"];
        }

		public override void Clear()
		{
			base.Clear();
		    // Resets to level 0, which also redraws the nut, and re-shows the child hidden by the
		    // final pop.
		    IntValue = 0;
            var nutTransform = transform.Find("Nut");
		    nutTransform.gameObject.SetActive(true);
		}

        public virtual PuzzleTargetType PuzzleTargetType{
            get { return PuzzleTargetType.Nuts; }
        }

        /// <summary>
        /// Asks the editor helper to refresh this token's target entry.
        /// </summary>
        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget( PuzzleTargetType, true, true );
        }

        public bool CanChangeCollectableNumber
        {
            get { return false; }
        }
        /// <summary>
        /// One more than Max because levels run from 0 to Max inclusive.
        /// </summary>
        public int ValuesLimit { get { return Max+1; } }
    }
}
