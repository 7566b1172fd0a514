/*
 * Top cover that spans a block of cells anchored at its own cell and opens after a set number of
 * pops of one target color. The anchor keeps the target, the counter and its text. Redraw marks
 * the other cells of the block as dependants at level 1, which ignore pops and save nothing. When
 * the counter reaches the target, the anchor and all dependants drop to level 0, their tokens are
 * queued to pop and their columns are flagged for falling. UpdateCoverView rebuilds the cover part
 * and ends with Redraw.
 */
using Gamelogic.Extensions;
using System.Collections.Generic;
using MeldeFen.Match3.Token;
using MeldeFen.Match3.Code.Token;
using UnityEngine;
using TMPro;
using System.Linq;
using MeldeFen.Match3.Code.Pool;
using Gamelogic.Grids;
using MeldeFen.Match3.Code.Mechanic.Node;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Utils;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
	public class TopCoverCellIntMechanic : AbstractCellIntMechanic
	{
		// 10 - целей в ячейке
		Dictionary<TokenColor, int> _targets = new Dictionary<TokenColor, int>() { { TokenColor.Red, 10 }, };
		// текущее значение
		Dictionary<TokenColor, int> _values = new Dictionary<TokenColor, int>();

		/// <summary>
		/// Extra rows and columns beyond the anchor, so the block is (height+1) by (width+1) cells;
		/// the default 1 and 1 gives 2 by 2.
		/// </summary>
		int height = 1; int width = 1;

		TextMeshPro textMeshPro;
		Transform targetTr;

		bool isDependant = false;

		List<TopCoverCellIntMechanic> dependants = new List<TopCoverCellIntMechanic>();

		public TopCoverCellIntMechanic(CellController cell) : base(cell)
		{
		}

		public void ColorTokenPopped(AbstractToken obj)
		{
			if (IntValue == 0 || isDependant) return;
			if (!_targets.ContainsKey(obj.Color)) return;

			if (!(_values.ContainsKey(obj.Color))) _values[obj.Color] = 0;
			// The counter stops at the target: with a target of 10, the tenth pop sets it to 10
			// and opens the cover, and no later pop moves it.
			_values[obj.Color] = Mathf.Clamp(_values[obj.Color] + 1, 0, _targets[obj.Color]);

			UpdateText(obj.Color);

			if (_values[obj.Color] == _targets[obj.Color])
			{
				IntValue = 0;

				Singleton<M3Core>.Instance.GoingToPopAttempt.Add(Cell.Token);
				Singleton<M3Core>.Instance.Gravity.TEST_MarkedForFallDown[Cell.Point.X] = true;

				// Freed dependants open with the anchor, each queuing its own token and column.
				foreach (var item in dependants)
				{
					item.isDependant = false;
					item.IntValue = 0;
					Singleton<M3Core>.Instance.GoingToPopAttempt.Add(item.Cell.Token);
					Singleton<M3Core>.Instance.Gravity.TEST_MarkedForFallDown[item.Cell.Point.X] = true;
				}
			}
		}

		private void UpdateText(TokenColor color)
		{
			if (!_values.ContainsKey(color)) _values[color] = 0;
			textMeshPro.text = _values[color] + "/" + _targets[color];
		}

		protected override void UpdateMechanicView()
		{
			if (!Cell.IsForToolbarOnly)
			{
				if (IntValue == 0)
				{
					TopCoverMechanicNode.coveredPoints.Remove(Cell.Point);
				}
				else
				{
					TopCoverMechanicNode.coveredPoints.Add(Cell.Point);
				}
			}

			UpdateCoverView(Cell, "topCover", IntValue, TopCoverMechanicNode.Instance.Cover);
		}

		public override string MechanicKey
		{
			get
			{
				return "TopCoverCell";
			}
		}

		public override int ValuesLimit
		{
			get
			{
				return 2;
			}
		}

		public void ChangeHeight(int value)
		{
			// The upper bound keeps the block inside the grid: with a grid height of 9 and anchor
			// row 5 the limit is 3, so rows 5 to 8 are covered.
			height = Mathf.Clamp(height + value, 1, Singleton<M3Core>.Instance.height - Cell.Point.Y - 1);
			Redraw();
		}

		public void ChangeWidth(int value)
		{
			width = Mathf.Clamp(width + value, 1, Singleton<M3Core>.Instance.width - Cell.Point.X - 1);
			Redraw();
		}

		public override void OnShiftPlus()
		{
			_targets[_targets.Keys.ToArray()[0]]++;
			UpdateMechanicView();
		}

		public override void OnShiftMinus()
		{
			_targets[_targets.Keys.ToArray()[0]] = Mathf.Clamp(_targets[_targets.Keys.ToArray()[0]] - 1, 1, int.MaxValue);
			UpdateMechanicView();
		}

		void Redraw()
		{
			if (Cell.name.Equals("Cell")) return;

			if (isDependant) return;
			if (IntValue > 0)
			{
				var line = Cell.parts["topCover"].Find("Blanket").GetComponent<SpriteRenderer>();
				// The blanket grows with the block: the default 1 and 1 give a size of 2.36 by
				// 2.36.
				line.size = new Vector2((width + 1) * 1.18f, (height + 1) * 1.18f);
			}

			// Old dependants are released first, so cells dropped from a shrunk block or from a
			// cleared anchor return to level 0.
			foreach (var item in dependants)
			{
				item.isDependant = false;
				item.IntValue = 0;
			}
			dependants.Clear();

			if (IntValue == 0) return;

			for (int i = 0; i <= height; i++)
			{
				for (int j = 0; j <= width; j++)
				{
					if (j == 0 && i == 0) continue;
					CellController cell;
					// Points outside the grid leave cell null and are skipped.
					Singleton<M3Core>.Instance.Cells.TryGetValue(Cell.Point + RectPoint.North * i + RectPoint.East * j, out cell);
					if (cell != null)
					{
						var controller = (TopCoverCellIntMechanic)cell.GetMechanic(MechanicKey);
						// The flag is set before the level, so any view update for level 1 sees
						// the cell as a dependant.
						controller.SetDependant();
						controller.IntValue = 1;
						dependants.Add(controller);
					}
				}
			}

			if (targetTr!=null)
			{
				// Centres the counter panel on the block, half of 122 per extra column and row;
				// width 1 and height 1 give (61, 61, -1).
				targetTr.localPosition = Vector3.right*122f / 2f * width + Vector3.up*122f / 2f * height+Vector3.back;
			}
		}

		void SetDependant()
		{
			isDependant = true;
		}

		public override void OnCtrlMinus()
		{
			IntValue = Mathf.Clamp(IntValue - 1, 0, 2);
		}

		public override int ContainerLevel() { return _intValue; }

		public override void SetArgs(JsonArgs args)
		{
			// Only a covering anchor saves args; its dependants are rebuilt from height and width
			// by Redraw on load.
			if (IntValue == 0 || isDependant) return;
			var dict = new Dictionary<string, int>();
			dict["level"] = IntValue;
			dict["height"] = height;
			dict["width"] = width;
			dict["target0_color"] = (int)_targets.Keys.ToArray()[0];
			dict["target0_value"] = _targets[_targets.Keys.ToArray()[0]];
			args.mechArgs[MechanicKey] = dict;
		}

		protected override void LoadArgsInternal(JsonArgs args)
		{
			base.LoadArgsInternal(args);

			Dictionary<string, int> mechDict;
			args.mechArgs.TryGetValue(MechanicKey, out mechDict);

			if (mechDict!=null)
			{
				// A saved height implies a saved width, and a saved target color implies a saved
				// target value.
				if(mechDict.ContainsKey("height"))
				{
					height = mechDict["height"];
					width = mechDict["width"];
					if (mechDict.ContainsKey("target0_color"))
					{
						ChangeTargetColor(_targets.Keys.ToArray()[0], (TokenColor)mechDict["target0_color"]);
						_targets[_targets.Keys.ToArray()[0]] = mechDict["target0_value"];
					}
				}
			}

			Redraw();
		}

		public void UpdateCoverView(CellController cell, string partKey, int level, Transform prefab, System.Action<Transform> initAction = null)
		{
			var parts = cell.parts;
			IPool pool = Singleton<M3Core>.Instance.Pool;
			if (parts.ContainsKey(partKey))
			{
				MonoBehaviour.print("TOP: "+ cell.Point);
				var tr = parts[partKey];

				var top = tr.Find("TargetSprite");

				// The counter panel is made with new GameObject, not taken from the pool, so it is
				// destroyed rather than despawned with the cover.
				GameObject.Destroy(top == null ? null : top.gameObject);

				pool.Despawn(tr);
				parts.Remove(partKey);
			}

			if (level > 0 && !parts.ContainsKey(partKey))
			{
				var tr = pool.Spawn(prefab);
				tr.parent = cell.transform;
				tr.ResetScale();
				tr.localPosition = new Vector3(0f, 0f, -3f);

				// Only the anchor shows the blanket and gets the target token and counter text.
				tr.Find("Blanket").gameObject.SetActive(!isDependant);

				if (!isDependant)
				{
					GameObject panel = new GameObject("TargetSprite");
					panel.transform.parent = tr;
					panel.transform.localPosition = Vector3.back;

					var token = pool.Spawn(AbstractMechanicNode<CellMechanicNode>.Instance.SimpleToken.transform).GetComponent<SimpleToken>();
					
					token.Color = _targets.Keys.ToArray()[0];
					// дропаем лишний компонент, чтобы не устанавливались корутины
					GameObject.Destroy(token.GetComponent<SimpleToken>());
					var transform = token.transform;
					transform.parent = panel.transform;
					transform.ResetLocalPosition();
					transform.localScale = Vector3.one * 0.7f;

					var textMeshPro = pool.Spawn(AbstractMechanicNode<CellMechanicNode>.Instance.Text).GetComponentInChildren<TextMeshPro>();
					textMeshPro.transform.parent = panel.transform;
					textMeshPro.transform.localPosition = Vector3.back* 0.1f;
					textMeshPro.transform.name = "TargetText";

					textMeshPro.fontSizeMax = 15;

					// Kept for UpdateText and for Redraw, which moves the panel to the block
					// centre.
					this.textMeshPro = textMeshPro;
					this.targetTr = panel.transform;
					UpdateText(_targets.Keys.ToArray()[0]);
				}

				if (initAction != null) initAction(tr);
				parts.Add(partKey, tr);
			}
			Redraw();
		}

		public void ColorDown()
		{
			var color = _targets.Keys.ToArray()[0];
			var newColor = color.ShiftColorBy(-1);
			ChangeTargetColor(color, newColor);
			UpdateMechanicView();
		}

		void ChangeTargetColor(TokenColor color, TokenColor newColor)
		{
			// Moves the target count to the new color key, keeping the single entry.
			var val = _targets[color];
			_targets.Remove(color);
			_targets.Add(newColor, val);
		}

		public void ColorUp()
		{
			var color = _targets.Keys.ToArray()[0];
			var newColor = color.ShiftColorBy(1);
			int val = _targets[color];
			_targets.Remove(color);
			_targets.Add(newColor, val);
			UpdateMechanicView();
		}
	}
}
