/*
 * Plays a match-3 board automatically, one move per call of NextMoveImpl. When the scanner finds a
 * swap, that swap is made. In slow mode the helpers first score candidate moves, bomb swaps and
 * rainbow swaps by their distance to puzzle targets not yet met, and the lowest score wins. When
 * no swap exists, an active bomb is swapped with a random usable neighbour, or a non-rainbow bomb
 * may be double-clicked instead. Slow mode spreads each move over two calls: one draws numbered
 * arrow marks over the candidates, and the next makes the move and removes the marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Utils;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using TMPro;
using UnityEngine;

namespace MeldeFen.Match3.Code.Control
{
	public static class AutoPlayUtils
	{
		/// <summary>
		/// When true, moves are picked by target distance and each move takes two calls, a preview
		/// call and an acting call.
		/// </summary>
		public static bool slowAutoPlay = false;

		/// <summary>
		/// Preview arrows from the last drawing call; every call destroys them before doing
		/// anything else.
		/// </summary>
		private static List<GameObject> _marks = new List<GameObject>();
		/// <summary>
		/// Call phase, flipping 0, 1, 0, ... on each call.
		/// </summary>
		private static int autoMovePart = 0;

		public static void NextMoveImpl()
		{
			foreach (var mark in _marks)
			{
				MonoBehaviour.Destroy(mark);
			}
			_marks.Clear();
			var core = M3Core.Instance;
			var control = core.Control as ClassicM3Control;
			// A call acts only when fast: always outside slow mode, and in slow mode only when the
			// phase was 1. Example: phase 0 gives fast false (marks only) and sets phase 1; the
			// next call gives fast true, swaps and sets phase 0.
			var fast = !slowAutoPlay || autoMovePart == 1;
			autoMovePart = (autoMovePart + 1)%2;
			// Null when the board holds no ordinary swap; the bomb branch below handles that case.
			var swap = core.Scanner.ScanFor2();
			
			if (swap != null)
			{
				core.hideFloadingText = true;
				core.simulationDurationPerCell = 0.0935f;
				core.showLocks = true;
				core.autoPlay = true;
				// runInBackground keeps Unity updating the game while its window is unfocused.
				Application.runInBackground = true;
				core.Control.StopWaitingForHint();
				core.Control.StopHintAnimation();
				var result = swap;
				if (slowAutoPlay)
				{
					// Each entry pairs a candidate move with its distance to one unmet target, so
					// a move appears once per target.
					var lst = new List<Tuple<M3Scanner.ScannerResult, int>>();
					PopulateListWithBestMatches(lst);
					PopulateListWithBestBombs(lst);
					PopulateListWithBestRainbows(lst);
					MonoBehaviour.print("results: " + lst.Count);
					if (!fast)
					{
						DrawMarks(lst, core);
					}
					// With no entry (no unmet target near a scanned move) the scanned swap is kept.
					if (lst.Count > 0)
					{
						// The lowest distance over all targets wins, so the move nearest to any
						// unmet target is taken.
						result = lst.MinBy(pair => pair.Item2).Item1;
						MonoBehaviour.print("min distance to target: " + lst.MinBy(pair => pair.Item2).Item2);
					}
				}
				var p1 = result.one;
				// The swap partner is the cell one step from one in the scanned direction.
				var p2 = result.one + result.direction;
				if (fast)
				{
					core.SwapTokens(new List<RectPoint> {p1, p2});
				}
				swap = core.Scanner.ScanFor2();
			}
			else
			{
				var bomb = control.FindActiveBomb();
				if (bomb != null)
				{
					if (bomb.IsRainbow)
					{
						// Shuffled, so the chosen neighbour varies between calls; the first
						// neighbour the rainbow can match with is used, and if none qualifies
						// nothing happens.
						var rainbowList = new List<RectPoint>(M3Common.NeighbourDirections);
						rainbowList.Shuffle();
						foreach (var dir in rainbowList)
						{
							var p = bomb.Point + dir;
							AbstractToken token;
							core.tokens.TryGetValue(p, out token);
							if (token != null && RainbowToken.CanMatchWith(token))
							{
								if (fast)
								{
									core.SwapTokens(new List<RectPoint> {bomb.Point, p});
								}
								return;
							}
						}
					}
					else
					{
						var normalList = new List<RectPoint>(M3Common.NeighbourDirections);
						// Zero stands for double-click activation and is shuffled in with the
						// directions, so the bomb fires in place if Zero comes before any
						// non-fixed neighbour; since Zero is always in the list, the loop always
						// returns.
						normalList.Add(RectPoint.Zero);
						normalList.Shuffle();
						foreach (var dir in normalList)
						{
							if (dir == RectPoint.Zero)
							{
								if (fast)
								{
									control.ActivateBombByDoubleClick(bomb.Point);
								}
								return;
							}
							var p = bomb.Point + dir;
							AbstractToken token;
							core.tokens.TryGetValue(p, out token);
							if (token != null && !token.IsFixed)
							{
								if (fast)
								{
									core.SwapTokens(new List<RectPoint> {bomb.Point, p});
								}
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Places one mark per candidate halfway between its start cell and its key point, moved
		/// along Vector3.back, with the candidate's distance as its text.
		/// </summary>
		private static void DrawMarks(List<Tuple<M3Scanner.ScannerResult, int>> list, M3Core core)
		{
			foreach (var item in list)
			{
				var mark = MonoBehaviour.Instantiate(MeldeFen.Match3.Code.Mechanic.Node.EditorMechanicNode.Instance.Mark);
				mark.transform.position = (core.map[item.Item1.one] + core.map[item.Item1.GetKeyPoint()]) / 2f + Vector3.back;
				var rots = new RectPoint[] {RectPoint.South, RectPoint.West, RectPoint.North, RectPoint.East};
				// The rotation is the direction's index times -90: South 0, West -90, North -180,
				// East -270; a direction not in the array gets index -1 and so 90.
				TransformExtensions.SetRotationZ(mark.transform, Array.IndexOf(rots, item.Item1.direction) * -90);
				mark.GetComponentInChildren<TextMeshPro>().text = item.Item2.ToString();
				_marks.Add(mark);
			}
		}


		/// <summary>
		/// Scores every scanned move against each target whose puzzle value is still below its
		/// amount; 2 unmet targets and 5 moves add 10 entries, and no unmet targets add none.
		/// </summary>
		public static void PopulateListWithBestMatches(List<Tuple<M3Scanner.ScannerResult, int>> list)
		{
			var core = M3Core.Instance;
			var targets = core.targets.Where(inst => core.PuzzleValues.GetValue(inst.Type, inst.tokenColor) < inst.amount).ToList();
			var possibleMoves = core.Scanner.ScanFor2All(true);
			MonoBehaviour.print("SCAN RESULTS: " + possibleMoves.Count);
			foreach (var target in targets)
			{
				foreach (var result in possibleMoves)
				{
					list.Add(new Tuple<M3Scanner.ScannerResult, int>(result, result.GetDistanceToTarget(target)));
				}
			}
		}

		/// <summary>
		/// Uses the same pairing for the neighbourhood results of interactive non-rainbow bombs,
		/// scored with the bomb distance measure.
		/// </summary>
		public static void PopulateListWithBestBombs(List<Tuple<M3Scanner.ScannerResult, int>> list)
		{
			var core = M3Core.Instance;
			var targets = core.targets.Where(inst => core.PuzzleValues.GetValue(inst.Type, inst.tokenColor) < inst.amount).ToList();
			var bombsNeigborhoods = core.tokens.Values
				.Where(t => t.IsBomb && t.IsInteractive && !t.IsRainbow)
				.SelectMany(token => token.GetNeighbourResults())
				.ToList();
			if (bombsNeigborhoods.IsEmpty())
			{
				return;
			}
			foreach (var target in targets)
			{
				foreach (var result in bombsNeigborhoods)
				{
					list.Add(new Tuple<M3Scanner.ScannerResult, int>(result, result.GetBombDistanceToTarget(target)));
				}
			}
		}

		/// <summary>
		/// Adds one entry per unmet target: the rainbow neighbourhood result whose victims come
		/// closest to that target.
		/// </summary>
		public static void PopulateListWithBestRainbows(List<Tuple<M3Scanner.ScannerResult, int>> list)
		{
			var core = M3Core.Instance;
			var targets = core.targets.Where(inst => core.PuzzleValues.GetValue(inst.Type, inst.tokenColor) < inst.amount).ToList();
			var bombsNeigborhoods = core.tokens.Values
				.Where(t => t.IsBomb && t.IsInteractive && t.IsRainbow)
				.SelectMany(token => token.GetNeighbourResults())
				.ToList();
			MonoBehaviour.print("rainbow list count: " + bombsNeigborhoods.Count);
			if (bombsNeigborhoods.IsEmpty())
			{
				return;
			}
			foreach (var puzzleTarget in targets)
			{
				var minDistance = bombsNeigborhoods
				.MinBy(r =>
				{
					// The candidate's start cell holds the rainbow, and the cell in its direction
					// is the partner that picks the victims; each victim is scored as a
					// zero-direction move at its own cell, and Enumerable.Min throws if there are
					// no victims.
					var a = core.tokens[r.one] as RainbowToken;
					var v = a.SelectRainbowVictims(core.tokens[r.one + r.direction]);
					var m = v
						.Select(t => new M3Scanner.ScannerResult
						{
							one = t.Point, 
							direction = RectPoint.Zero
						})
						.Min(scannerResult => scannerResult.GetDistanceToTarget(puzzleTarget));
					MonoBehaviour.print(puzzleTarget.Type + ": min distance from victim: " + m);
					return m;
				});
				// The stored score is the chosen result's own distance to the target, not the
				// victim minimum used to choose it.
				list.Add(new Tuple<M3Scanner.ScannerResult, int>(minDistance, minDistance.GetDistanceToTarget(puzzleTarget)));
			}
		}
	}

	/// <summary>
	/// Counts two pairs as equal when their scanner results are equal, whatever their distances;
	/// the hash uses only Item1, so it agrees with Equals and gives 0 for a null result.
	/// </summary>
	public class Comparer : IEqualityComparer<Tuple<M3Scanner.ScannerResult, int>>
	{
		public bool Equals(Tuple<M3Scanner.ScannerResult, int> x, Tuple<M3Scanner.ScannerResult, int> y)
		{
			return x.Item1.Equals(y.Item1);
		}

		public int GetHashCode(Tuple<M3Scanner.ScannerResult, int> obj)
		{
			return obj.Item1 == null ? 0 : obj.Item1.GetHashCode();
		}
	}
}
