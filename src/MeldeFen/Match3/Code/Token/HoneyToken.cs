/*
 * Implements a fixed, non-interactive board piece that grows. Each activation turns one free
 * SimpleToken next to a randomly chosen honey piece into a new honey piece, unless a honey pop
 * happened first. Popping sets the shared static HoneyController.KilledHoney flag, which Activate
 * consumes in place of spreading. Removal and spreading both refresh the honey target count and
 * redraw goo borders on the affected piece and on nearby honey.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Core;
using MeldeFen.Match3.Code.Mechanic;
using MeldeFen.Match3.Code.Mechanic.Borders;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token
{
	public class HoneyToken : AbstractToken, IActivatableMechanic, ICollectableToken, ICanUpdateTarget
	{
		public AudioClip Splash;
		public AudioClip Step;
		public Transform Debris;

		private GooBordersHandler _gooBordersHandler;

		/// <summary>
		/// Set on honey that a jar just left; it spreads from the turn after.
		/// </summary>
		public bool justFromJar;
		
		public HoneyToken()
		{
		}

		public override bool IsInteractive
		{
			get { return false; }
		}
		
		public override bool IsFixed
		{
			get { return true; }
		}

		/// <summary>
		/// A popping neighbour adds this piece to the pop set, so adjacent matches clear honey; a
		/// moving piece is skipped.
		/// </summary>
		protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
		{
			if (IsMoving)
			{
				return;
			}
			
			set.Add(this);
		}
		
		protected override void OnPop()
		{
			if (!CanPop)
			{
				return;
			}

			HoneyController.KilledHoney = true;
			
			m3Core.SoundController.Play(Splash);
			ShowDebrisTween(Debris);
		}

		protected override void OnRemove()
		{
			M3EditorUtils.UpdateTarget(PuzzleTargetType, false, false);
			m3Core.UpdateTargetsView();
			UpdateGooBorders();
			UpdateGooBordersAround();
		}
		
		/// <summary>
		/// A honey pop cancels one spread: the shared flag is cleared and growth skipped, so the
		/// next call spreads unless another pop sets it again.
		/// </summary>
		public void Activate()
		{
			if (HoneyController.KilledHoney)
			{
				HoneyController.KilledHoney = false;
				return;
			}
			
			IncHoney();
		}
		
		/// <summary>
		/// Converts the first free SimpleToken found along BorderDirections, then redraws borders
		/// of the new piece and its surroundings. It returns false when no neighbour qualifies, or
		/// when justFromJar was set, which it clears so the piece can spread next time.
		/// </summary>
		private bool ActivateHoney()
		{
			if (justFromJar)
			{
				justFromJar = false;
				return false;
			}
			foreach (var direction in CellController.BorderDirections)
			{
				var candidatePoint = point + direction;
				
				AbstractToken token;
				m3Core.tokens.TryGetValue(candidatePoint, out token);
				
				if (token != null && token.IsFree && token is SimpleToken)
				{
					m3Core.RemoveByPoint(candidatePoint);

					HoneyToken honeyToken = (HoneyToken) m3Core.AddByPoint(candidatePoint, 
						M3Prefabs.Instance.GetTokenByName("HoneyToken"));
					honeyToken.UpdateGooBorders();
					honeyToken.UpdateGooBordersAround();
					
					m3Core.SoundController.Play(Step);

					return true;
				}				
			}
			return false;
		}
		
		private void IncHoney()
		{
			var candidates = m3Core.tokens.Values.OfType<HoneyToken>().ToList();
			
			if (candidates.IsEmpty())
			{
				return;
			}
			
			// Random order picks the spreading piece; the loop stops at the first success, so at
			// most one cell converts per call.
			candidates.Shuffle();
			
			foreach (var honeyToken in candidates)
			{
				if (honeyToken.ActivateHoney())
				{
					break;
				}
			}

			M3EditorUtils.UpdateTarget(PuzzleTargetType, false, false);
		}
		
		public PuzzleTargetType PuzzleTargetType
		{
			get { return PuzzleTargetType.Honey; }
		}

		public bool FitWith(AbstractToken token)
		{
			return true;
		}

		public void SetUpTarget(PuzzleTarget target)
		{
		}

		public void UpdateTarget()
		{
			M3EditorUtils.UpdateTarget(PuzzleTargetType, false, true);
		}

		public bool CanChangeCollectableNumber
		{
			get { return false; }
		}
		
		public void UpdateGooBordersAround()
		{
			UpdateGooBordersAround(point);
		}

		private void UpdateGooBordersAround(RectPoint p)
		{
			for (var i = 0; i < 4; i++)
			{
				AbstractToken token1, token2;
				
				var p1 = p + directions[i];
				m3Core.tokens.TryGetValue(p1, out token1);
				// p2 steps from p1 along the next direction, wrapping index 3 back to 0.
				var p2 = p1 + directions[(i + 1) % 4];
				m3Core.tokens.TryGetValue(p2, out token2);
				
				var t1 = token1 as HoneyToken;
				if (t1 != null && !t1.IsMoving)
				{
					t1.UpdateGooBorders();
				}
			
				var t2 = token2 as HoneyToken;
				if (t2 != null && !t2.IsMoving)
				{
					t2.UpdateGooBorders();
				}
			}
		}

		public void UpdateGooBorders()
		{
			// Created once on first use, then reused.
			if (_gooBordersHandler == null)
			{
				_gooBordersHandler = new GooBordersHandler(this);
			}
			
			_gooBordersHandler.UpdateBorders();
		}
	}
}
