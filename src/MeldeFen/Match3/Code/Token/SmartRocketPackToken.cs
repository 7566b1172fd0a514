/*
 * Defines a colored token that launches three rockets when it pops, each flying to a grid point
 * and popping whatever is there. Init registers the token's mechanic values, and the gravity
 * weight for its type is recalculated whenever it is added to or removed from the model. The color
 * is saved in and restored from JSON args. Targets favour cells of unfinished puzzle targets and
 * fall back to random visible cells. The shared _used set keeps the chosen points distinct until
 * Clear resets it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token
{
	public class SmartRocketPackToken : AbstractColorToken
	{
		public AudioClip RocketLaunch;
		public List<Transform> Rockets;

		/// <summary>
		/// Holds the points already chosen as rocket targets since the last Clear, so no two
		/// rockets pick the same cell.
		/// </summary>
		private readonly HashSet<Gamelogic.Grids.RectPoint> _used = new HashSet<Gamelogic.Grids.RectPoint>();

		protected override void UpdateSpriteColor()
		{
			sprite.SetSprite("Ballon_" + Color);
		}

		public override void Init(M3Core _m3Core)
		{
			base.Init(_m3Core);
			Core.AddJsonMechanic(GetType().Name, new Json.JsonMechanic
			{
				Values = new Dictionary<string, int>
				{
					{"tFreq", 0},
					{"maxOnField", 1}
				}
			});
		}

		private void OnEnable()
		{
			// Pairing this with OnDisable leaves one subscription per enable cycle.
			OnRemovedFromModelEvent += OnRemoved;
			OnAddedToModelEvent += OnAdded;
		}

		private void OnDisable()
		{
			OnRemovedFromModelEvent -= OnRemoved;
			OnAddedToModelEvent -= OnAdded;
		}

		private void OnRemoved()
		{
			M3Gravity.UpdateWeightOf(GetType().Name);
		}

		private void OnAdded()
		{
			M3Gravity.UpdateWeightOf(GetType().Name);
		}

		public override void Clear()
		{
			base.Clear();
			// Resetting for reuse gives a new random color, shows the three rocket children again
			// and forgets the used targets; Rockets needs at least three entries.
			Color = RandomColor();
			for (int i = 0; i < 3; ++i)
			{
				Rockets[i].gameObject.SetActive(true);
			}
			_used.Clear();
		}

		public override void LoadArgs(JsonArgs args)
		{
			base.LoadArgs(args);
			// Without a "color" entry, the token keeps the color Clear assigned.
			if (null == args || args.ints.IsEmpty() || ! args.ints.ContainsKey("color"))
			{
				return;
			}
			Color = (TokenColor) args.ints["color"];
		}

		public override JsonArgs GetArgs()
		{
			var args = base.GetArgs();
			args.ints.Add("color", (int) Color);
			return args;
		}

		protected override void PlayPopTween (bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
		{
			base.PlayPopTween(isCreatesBomb, tr, baseDuration, null);
			Core.SoundController.Play(RocketLaunch);

			List<Gamelogic.Grids.RectPoint> targetPoints = GetTargetPoints();
			// Rocket i starts 0.3·i seconds late, so the three launch at 0, 0.3 and 0.6 s.
			for (int i = 0; i < 3; ++i)
			{
				var seq = DOTween.Sequence();
				seq.SetDelay(0.3f * i);

				// A copy flies the path while the original child is hidden until the next Clear.
				var rocket = Instantiate(Rockets[i]);
				rocket.position = Rockets[i].position;
				Rockets[i].gameObject.SetActive(false);
				var targetPoint = targetPoints[i];
				var toMoveTarget = Core.map[targetPoint];

				var mainTween = FlightTweens.DORocketPath(rocket, toMoveTarget).OnComplete(() =>
				{
					// The target cell may be empty, so the pop context still carries the point
					// even with no token.
					var targetToken = Core.GetNotMovingToken(targetPoint);
					if (null != targetToken)
					{
						Core.MarkAsMoving(targetToken, "SmartRocketPack target");
					}
					var context = new M3Core.PopContext
					{
						tokens = null != targetToken
							? new HashSet<AbstractToken>() {targetToken}
							: new HashSet<AbstractToken>(),
						points = new OrderedSet<Gamelogic.Grids.RectPoint>{targetPoint}
					};
					Core.PopTokens(context);
				}).OnKill(() =>
				{
					// The flying copy is returned to the pool once its tween is killed.
					Core.Pool.Despawn(rocket);
				});

				seq.Append(mainTween);

				Sequence seqScale = DOTween.Sequence();
				var rocketSprite = rocket.GetComponent<tk2dSprite>();
				// The two halves scale the sprite up to 1.5 and back over the flight time. Join
				// runs this alongside the flight rather than after it.
				seqScale.Append(rocketSprite.DOScale(new Vector3(1.5f, 1.5f, 1f), mainTween.Duration()/2f).SetEase(Ease.InFlash));
				seqScale.Append(rocketSprite.DOScale(Vector3.one, mainTween.Duration()/2f).SetEase(Ease.OutFlash));
				seqScale.OnKill(() =>
				{
					// The scale is restored if the tween is killed midway.
					rocketSprite.scale = Vector3.one;
				});

				seq.Join(seqScale);
			}
		}

		private List<Gamelogic.Grids.RectPoint> GetTargetPoints()
		{
			var availTargets = new List<PuzzleTargetInst>();
			//находим только активные... CollectableTargetsController.instance.HasPopTarget...
			availTargets.AddRange(Core.targets.Where((inst) => Core.PuzzleValues.GetValue(inst.type, inst.tokenColor) < inst.amount));

			var toReturn = new List<Gamelogic.Grids.RectPoint>();
			int i = 0;
			// The counter advances only when a point is found. A target with no unused points is
			// dropped and the loop retries, ending in the random-cell branch once no targets
			// remain.
			while (i < 3)
			{
				Gamelogic.Grids.RectPoint point;
				if (availTargets.IsEmpty())
				{
					//если нету целей, то куда попадет - неважно, главное заменить фалаги.
					point = Core.Cells.Where(pair => pair.Value.IsVisible).Select(pair => pair.Key).Except(_used).RandomItem();
				}
				else
				{
					//цели есть.
					var rndTarg = availTargets.RandomItem();
					var pointFoTarg = rndTarg.GetTargetPoints().Except(_used).ToList();
					if (pointFoTarg.IsEmpty())
					{
						availTargets.Remove(rndTarg);
						continue;
					}
					point = pointFoTarg.RandomItem();
				}
				toReturn.Add(point);
				_used.Add(point);
				++i;
			}
			return toReturn;
		}
	}
}
