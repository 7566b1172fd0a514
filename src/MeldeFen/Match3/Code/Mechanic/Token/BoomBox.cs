/*
 * A fixed, non-interactive 2x2 board obstacle that is worn down colour by colour and then
 * explodes. When added to the model it fills the other cells of its square with BoomBoxPart tokens
 * linked back to it. Each distinct pop context, arriving directly or through a part, strips that
 * context's colour and hides its indicator. Once one colour is left, a pop of that colour removes
 * the box and calls Boom. A static stack shared by all boxes runs chained explosions one after
 * another.
 */
using Assets.MeldeFen.Match3;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
	public class BoomBox : AbstractToken
	{
		public BoomBoxPart tokenPart;
		public List<GameObject> colorParts;
		public List<GameObject> colorParts4;
		public GameObject bg;
		public GameObject bg4;
		
		private readonly RectPoint _size = new RectPoint(2, 2);
		private readonly HashSet<BoomBoxPart> _area = new HashSet<BoomBoxPart>();
		private HashSet<TokenColor> _colors;
		private List<GameObject> _colorParts;
		/// <summary>
		/// Shared by every box: the top is the box whose explosion is running, and the entries
		/// below wait their turn.
		/// </summary>
		private static readonly Stack<BoomBox> Stack = new Stack<BoomBox>();
		/// <summary>
		/// The pop context already counted, so one pop reaching the box through several parts and
		/// OnPop strips only one colour.
		/// </summary>
		private M3Core.PopContext _lastPopContext = null;

		public override bool IsFixed
		{
			get { return true; }
		}

		public override bool IsInteractive
		{
			get { return false; }
		}

		public override bool CanBeRemovedByThisPop
		{
			// True only when exactly one colour remains, the pop has that colour, this context is
			// new and the box IsFree. Example: after Red is stripped from {Red, Green}, a Green
			// pop with a new context qualifies.
			get { return _colors.Count <= 1 && _colors.Contains(popContext.GetColor()) && ReferenceEquals(_lastPopContext, popContext) == false && IsFree; }
		}

		private void InitColors()
		{
			bg.SetActive(false);
			bg4.SetActive(false);
			_colors = new HashSet<TokenColor>
			{
				TokenColor.Red,
				TokenColor.Green,
				TokenColor.Blue,
				TokenColor.Purple,
				TokenColor.Yellow
			};
			// Starts with five colours; with 4 or fewer board colours Yellow is dropped and the
			// 4-part visuals and background are used.
			_colorParts = Core.colors <= 4 ? colorParts4 : colorParts;
			_colorParts.ForEach(o => o.SetActive(true));
			if (Core.colors <= 4)
			{
				_colors.Remove(TokenColor.Yellow);
				bg4.SetActive(true);
			}
			else
			{
				bg.SetActive(true);
			}
		}

		private void OnEnable()
		{
			OnRemovedFromModelEvent += OnRemoved;
			OnAddedToModelEvent += OnAdded;
			UpdateForToolbarTileViewEvent += UpdateToolbarTile;
			Core.ChangedNumbersOfColorsInEditor += OnChangedNumbersOfColors;
			OnRemovedByPopEvent += RemovedByPop;
		}

		private void OnDisable()
		{
			OnRemovedFromModelEvent -= OnRemoved;
			OnAddedToModelEvent -= OnAdded;
			UpdateForToolbarTileViewEvent -= UpdateToolbarTile;
			Core.ChangedNumbersOfColorsInEditor -= OnChangedNumbersOfColors;
			OnRemovedByPopEvent -= RemovedByPop;
		}

		private void RemovedByPop()
		{
			Boom();
		}

		private void OnChangedNumbersOfColors()
		{
			InitColors();
		}

		private void UpdateToolbarTile()
		{
			transform.Find("Counter").gameObject.SetActive(false);
			var bg = transform.Find("Bg");
			bg.GetComponent<tk2dBaseSprite>().scale = Vector3.one * 0.5f;
			bg.ResetLocalPosition();
			var colorsPos = new Vector3(-29, -27.5f, -10);
			var colorsScale = new Vector3(0.5f, 0.5f, 1);
			var colors = transform.Find("Bg/Colors");
			colors.localPosition = colorsPos;
			colors.localScale = colorsScale;
		}

		private void OnAdded()
		{
			UpdateArea();
		}

		private void OnRemoved()
		{
			UpdateArea(true);
		}

		/// <summary>
		/// Also empties the shared boom queue, which affects every box.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			InitColors();
			Stack.Clear();
		}

		private void UpdateArea(bool onlyClear = false)
		{
			_area.Clear();
			IterateOverAreaPoints(onlyClear, UpdateAreaPoint);
		}

		/// <summary>
		/// Visits the square from Point to Point plus _size minus one on each axis; with Point
		/// (3,5) that is (3,5), (3,6), (4,5) and (4,6).
		/// </summary>
		private void IterateOverAreaPoints(bool onlyClear, Action<bool, int, int> updateAreaPoint)
		{
			for (var x = Point.X; x < Point.X + _size.X; x++)
			{
				for (var y = Point.Y; y < Point.Y + _size.Y; y++)
				{
					updateAreaPoint(onlyClear, x, y);
				}
			}
		}

		private void UpdateAreaPoint(bool onlyClear, int x, int y)
		{
			var areaPoint = new RectPoint(x, y);
			// Point holds this box itself, and cells that are missing or hidden get no part.
			if (areaPoint == Point)
			{
				return;
			}
			if (Core.Cells.ContainsKey(areaPoint) == false || Core.Cells[areaPoint].IsVisible == false)
			{
				return;
			}
			// With onlyClear set this only removes the parts; otherwise a new part linked to this
			// box takes the cell.
			Core.RemoveByPoint(areaPoint);
			if (onlyClear == false)
			{
				var part = (BoomBoxPart) Core.AddByPoint(areaPoint, tokenPart);
				part.Init(this);
				_area.Add(part);
			}
		}

		protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
		{
			// A free box joins the set being popped with its neighbour.
			if (IsFree)
			{
				set.Add(this);
			}
		}

		public void PartPop(M3Core.PopContext context)
		{
			PopImpl(context);
		}

		protected override void OnPop()
		{
			PopImpl(popContext);
		}

		private void PopImpl(M3Core.PopContext context)
		{
			if (ReferenceEquals(_lastPopContext, context))
			{
				return;
			}
			_lastPopContext = context;
			var color = context.GetColor();
			if (_colors.Contains(color))
			{
				_colors.Remove(color);
				// Parts are indexed by the colour's numeric value minus one, so the list order
				// must follow the TokenColor values.
				_colorParts[((int)color) - 1].gameObject.SetActive(false);
				Core.SoundController.Play(NutMechanicNode.Instance.NutCrackSound);
			}
		}

		private void Boom()
		{
			// Chained explosions are queued: while another box is booming, this one waits on the
			// stack under it and runs when the current sequence completes.
			if (Stack.Count > 0 && !Stack.Contains(this))
			{
				// Example: while A booms the stack is [A]; B arrives and it becomes [A, B] with A
				// on top; C then gives [A, C, B], so after A, C runs before B.
				var running = Stack.Pop();
				Stack.Push(this);
				Stack.Push(running);
				return;
			}
			// A queued box restarted from the completion callback is already on the stack and is
			// not pushed again.
			if (!Stack.Contains(this))
			{
				Stack.Push(this);
			}
			print("BOOOM! " + Point);
			var r0 = Point + RectPoint.North;
			var r1 = Point + RectPoint.East;
			var r2 = Point + RectPoint.North + RectPoint.East;
			Core.Cells[r0].OnPop(_lastPopContext);
			Core.Cells[r1].OnPop(_lastPopContext);
			Core.Cells[r2].OnPop(_lastPopContext);
			// Starts from every visible cell; removing this box's square (Point included) and each
			// other box's square leaves the whole board except the boom box footprints.
			var points = Core.Cells.Values
				.Where(cell => cell.IsVisible)
				.Select(cell => cell.Point);
			var set = new OrderedSet<RectPoint> { Point };
			set.AddRange(points);
			RemoveMyPoints(set);
			var boomBoxes = Core.tokens.Values.OfType<BoomBox>().Except(new [] { this }).ToList();
			foreach (var box in boomBoxes)
			{
				box.RemoveMyPoints(set);
			}
			var set1 = new HashSet<AbstractToken>();
			set1.AddRange(Core.GetBombReadyTokensByPoints(set));
			var seq = Core.PopTokens(new M3Core.PopContext
			{
				points = set,
				tokens = Core.Lock(set1, "Lock"),
				affectNeighbours = false,
				isDoubleRainbow = true,
				host = this
			});
			seq.OnComplete(() =>
			{
				// Pops this box, then starts the box queued last, which stays on the stack while
				// it booms.
				Stack.Pop();
				if (Stack.Count > 0)
				{
					Stack.Peek().Boom();
				}
			});
		}

		private void RemoveMyPoints(OrderedSet<RectPoint> points)
		{
			points.Remove(Point);
			points.Remove(Point + RectPoint.North);
			points.Remove(Point + RectPoint.East);
			points.Remove(Point + RectPoint.North + RectPoint.East);
		}
	}
}
