/*
 * Keeps up to four dividers on a cell's sides and rebuilds their pooled sprites after each change;
 * any divider may be wooden, with a life from 0 to MaxLives. Sides are indexes into
 * CellController.BorderDirections. A side listed in _borderIndexes without a _bordersLives entry
 * is a plain divider; a side with an entry shows WoodBorders at that life. Editor actions toggle
 * or adjust side 0, IncBorderIndex steps a side through its levels, pops wear down wooden dividers
 * on this cell and its neighbours, and SetArgs and LoadArgs store sides and lives as border_ and
 * lifeOf_ keys.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.CustomMechanic
{
    public class CellDividersMechanic : AbstractCellMechanic, IMechanic
    {
        /// <summary>
        /// Spawned divider sprites per side, rebuilt from scratch by UpdateBorders.
        /// </summary>
        private readonly Dictionary<int, Transform> _borders = new Dictionary<int, Transform>();
        /// <summary>
        /// A key here makes that side's divider wooden; every update clamps the value to 0 through
        /// MaxLives.
        /// </summary>
        private readonly Dictionary<int, int> _bordersLives = new Dictionary<int, int>();
        private HashSet<int> _borderIndexes = new HashSet<int>();

        public List<int> BorderIndexes
        {
            // Returns a copy, so callers can't change the set through it.
            get { return _borderIndexes.ToList(); }
        }

        private const int MaxLives = 2;

        public CellDividersMechanic(CellController cell) : base(cell)
        {
        }

        public override string SaveThisMechanicArgsImplicitly()
        {
            return "CellDividers";
        }

        public string MechanicKey
        {
            get { return "CellDividers"; }
        }

        public void Toggle()
        {
            // The editor toggle acts only on side 0, the first entry of
            // CellController.BorderDirections.
            ToggleBorder(0);
            CellDividersMechanicNode.UpdateDividers();
            Singleton<M3Core>.Instance.UIController.OnChange();
        }

        public override void ShiftToggle()
        {
            ToggleBorder(0, true);
            CellDividersMechanicNode.UpdateDividers();
            Singleton<M3Core>.Instance.UIController.OnChange();
        }

        /// <summary>
        /// Adding without shift clears any life entry, so the side becomes plain; adding with shift
        /// starts it as wood at life 1. Removing a side leaves its life entry in place.
        /// </summary>
        private void ToggleBorder(int index, bool withShift = false)
        {
            if (_borderIndexes.Contains(index))
            {
                _borderIndexes.Remove(index);
            }
            else
            {
                _borderIndexes.Add(index);
                if (withShift)
                {
                    _bordersLives[index] = 1;
                }
                else
                {
                    _bordersLives.Remove(index);
                }
            }

            UpdateBorders();
        }

        private void UpdateBorders()
        {
            // Every existing sprite is despawned and the whole set respawned, so a side whose life
            // changed picks up its new prefab.
            for (var q = 0; q < 4; q++)
            {
                if (_borders.ContainsKey(q))
                {
                    Singleton<M3Core>.Instance.Pool.Despawn(_borders[q]);
                    _borders.Remove(q);
                }
            }

            foreach (var borderIndex in _borderIndexes)
            {
                if (_borders.ContainsKey(borderIndex))
                {
                    continue;
                }

                AddBorderObject(borderIndex);
            }
        }

        /// <summary>
        /// A positive value raises a side. An absent side becomes wood at life 0, its life then
        /// climbs to MaxLives, and one step past MaxLives turns it plain. Four +1 steps from
        /// nothing give life 0, 1, 2, then plain. Raising leaves a plain side unchanged.
        /// </summary>
        public void IncBorderIndex(int borderIndex, int value)
        {
            if (value > 0)
            {
                if (!_borderIndexes.Contains(borderIndex))
                {
                    _borderIndexes.Add(borderIndex);
                    _bordersLives[borderIndex] = 0;
                }
                else if (_bordersLives.ContainsKey(borderIndex))
                {
                    if (_bordersLives[borderIndex] == MaxLives)
                    {
                        _bordersLives.Remove(borderIndex);
                        MonoBehaviour.print("REMOVE");
                    }
                    else
                    {
                        _bordersLives[borderIndex] = Mathf.Clamp(_bordersLives[borderIndex] + value, 0, MaxLives);
                    }
                }
            }
            else
            {
                // A zero or negative value lowers a side. A plain side becomes wood at MaxLives,
                // its life then falls, and a side at life 0 is removed. From plain, -1 steps give
                // 2, 1, 0, then no divider; absent sides stay absent.
                if (_borderIndexes.Contains(borderIndex))
                {
                    if (!_bordersLives.ContainsKey(borderIndex))
                    {
                        _bordersLives[borderIndex] = MaxLives;
                    }
                    else if (_bordersLives[borderIndex] == 0)
                    {
                        _borderIndexes.Remove(borderIndex);
                        _bordersLives.Remove(borderIndex);
                    }
                    else
                    {
                        _bordersLives[borderIndex] = Mathf.Clamp(_bordersLives[borderIndex] + value, 0, MaxLives);
                    }
                }
            }

            UpdateBorders();
        }

        public void Clear()
        {
            _borderIndexes.Clear();
            _bordersLives.Clear();
            UpdateBorders();
        }

        public void SetArgs(JsonArgs args)
        {
            // With no sides nothing is written, so a cell without dividers leaves no CellDividers
            // entry.
            if (_borderIndexes.IsEmpty())
            {
                return;
            }

            var intsDst = new Dictionary<string, int>();

            foreach (var borderIndex in _borderIndexes)
            {
                // The value repeats the index; LoadInts only checks that the key exists.
                intsDst.Add("border_" + borderIndex, borderIndex);
            }

            foreach (var bl in _bordersLives)
            {
                intsDst.Add("lifeOf_" + bl.Key, bl.Value);
            }

            args.mechArgs[MechanicKey] = intsDst;
        }

        public void LoadArgs(JsonArgs args)
        {
            // Reads args.ints first and then the CellDividers entry. Both are merged into the
            // current state without clearing it.
            var intsSrc = args.ints;
            if (!intsSrc.IsEmpty())
            {
                LoadInts(intsSrc);
            }

            args.mechArgs.TryGetValue(MechanicKey, out intsSrc);
            if (intsSrc != null)
            {
                LoadInts(intsSrc);
            }
        }

        private void LoadInts(Dictionary<string, int> intsSrc)
        {
            // Only sides 0 to 3 are read; any other keys are ignored.
            for (var i = 0; i < 4; i++)
            {
                if (intsSrc.ContainsKey("border_" + i))
                {
                    _borderIndexes.Add(i);
                }

                var lifeOfKey = "lifeOf_" + i;
                if (intsSrc.ContainsKey(lifeOfKey))
                {
                    _bordersLives[i] = intsSrc[lifeOfKey];
                }

                UpdateBorders();
            }
        }

        public override bool OnPop()
        {
            // Keys are copied because the loop changes the dictionary it would otherwise be
            // enumerating.
            var keys = _bordersLives.Keys.ToList();
            foreach (var key in keys)
            {
                UpdateBorderLifeByIndex_OnPop(key);
            }

            // Applies the same wear to the matching dividers of bordering cells, using the index
            // of the direction passed to the callback.
            Cell.DoWhenBorders((cell, direction) =>
            {
                var m = cell.GetMechanic(MechanicKey) as CellDividersMechanic;
                if (m == null)
                {
                    return;
                }

                m.UpdateBorderLifeByIndex_OnPop(System.Array.IndexOf(CellController.BorderDirections, direction));
            });

            return true;
        }

        private void UpdateBorderLifeByIndex_OnPop(int key)
        {
            // Plain dividers have no life entry, so pops don't wear them.
            if (!_bordersLives.ContainsKey(key))
            {
                return;
            }

            // A wooden divider at life 0 is removed; otherwise it loses one life, so a divider at
            // life 2 takes three pops to clear.
            if (_bordersLives[key] == 0)
            {
                RemoveByIndex(key);
                CellDividersMechanicNode.UpdateDividers();
            }
            else
            {
                _bordersLives[key] = Mathf.Clamp(_bordersLives[key] - 1, 0, MaxLives);
            }

            UpdateBorders();
        }

        public override void OnShiftPlus()
        {
            MonoBehaviour.print("++");
            // Only adjusts side 0 when its divider is already wooden; plain or absent sides are
            // left alone.
            if (!_bordersLives.ContainsKey(0))
            {
                return;
            }

            _bordersLives[0] = Mathf.Clamp(_bordersLives[0] + 1, 0, MaxLives);

            UpdateBorders();
        }

        public override void OnShiftMinus()
        {
            if (!_bordersLives.ContainsKey(0))
            {
                return;
            }

            _bordersLives[0] = Mathf.Clamp(_bordersLives[0] - 1, 0, MaxLives);

            UpdateBorders();
        }

        public bool HasBorderWith(RectPoint p1)
        {
            // The offset to p1 is looked up among the border directions; a point that isn't
            // exactly one listed step away gives index -1.
            var dir = p1 - Cell.Point;
            var i = System.Array.IndexOf(CellController.BorderDirections, dir);
            return _borderIndexes.Contains(i);
        }

        public int GetBorderWith(RectPoint p1)
        {
            var dir = p1 - Cell.Point;
            var i = System.Array.IndexOf(CellController.BorderDirections, dir);
            // Returns the side index, or -1 when there is no divider on that side.
            return _borderIndexes.Contains(i) ? i : -1;
        }

        public bool HasBorderWithDirection(RectPoint direction)
        {
            var dirIndex = System.Array.IndexOf(CellController.BorderDirections, direction);

            return _borderIndexes.Contains(dirIndex);
        }

        public void RemoveBorder(RectPoint direction)
        {
            var dirIndex = System.Array.IndexOf(CellController.BorderDirections, direction);
            RemoveByIndex(dirIndex);
        }

        private void RemoveByIndex(int borderIndex)
        {
            _borderIndexes.Remove(borderIndex);
            UpdateBorders();
        }

        public bool Rotate()
        {
            if (_borderIndexes.IsEmpty())
            {
                // Returning false tells the caller that nothing was rotated.
                return false;
            }

            // Each side moves to the next direction index, wrapping 3 to 0, and lives move with
            // their sides: sides {0, 3} with life {3: 1} become {1, 0} with life {0: 1}.
            var k = _borderIndexes.ToList();
            for (var i = 0; i < k.Count; i++)
            {
                k[i] = (k[i] + 1) % 4;
            }

            _borderIndexes = new HashSet<int>(k);
            var replaceBordersLives = new Dictionary<int, int>();
            foreach (var bl in _bordersLives)
            {
                replaceBordersLives.Add((bl.Key + 1) % 4, bl.Value);
            }

            _bordersLives.Clear();
            _bordersLives.AddRange(replaceBordersLives);
            UpdateBorders();
            return true;
        }

        private void AddBorderObject(int i)
        {
            // Plain sides use Border, while wooden ones index WoodBorders by life, so that array
            // needs an entry for each life from 0 to MaxLives.
            var original = AbstractMechanicNode<CellDividersMechanicNode>.Instance.Border;
            if (_bordersLives.ContainsKey(i))
            {
                original = AbstractMechanicNode<CellDividersMechanicNode>.Instance.WoodBorders[_bordersLives[i]];
            }

            var border = Singleton<M3Core>.Instance.Pool.Spawn(original);
            border.parent = Cell.transform;
            border.ResetScale();
            border.localPosition = new Vector3(0, 0, -0.2f);
            // Side i is turned i quarter turns clockwise from the side 0 layout.
            border.SetRotationZ(-90 * i);

            var heightOffset = -34;
            var heightScale = 1;
            // Sides 1 and 2 flip the divider and shadow vertically and use a shadow offset of 36
            // instead of -34.
            if (i == 1 || i == 2)
            {
                heightOffset = 36;
                heightScale = -1;
            }

            // The prefab must contain these child paths, since Transform.Find returns null when a
            // path is absent.
            var l = border.Find("Center/New/Divider").GetComponent<tk2dBaseSprite>();
            var s = border.Find("Center/New/Shadow").GetComponent<tk2dBaseSprite>();

            var ls = l.scale;
            ls.y = heightScale;
            l.scale = ls;
            s.scale = ls;

            var st = s.transform.localPosition;
            st.y = heightOffset;
            s.transform.localPosition = st;

            _borders.Add(i, border);
        }
    }
}
