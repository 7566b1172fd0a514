/*
 * Tracks treasure cells and reveals each treasure once none of its cells has cover. UpdateAll
 * rebuilds the tracked set from the core's cells with a positive TreasureLevel. It must run before
 * RevealTreasure or GetTargetPoints, because both only walk that set. A reveal raises the
 * Treasures puzzle target by one and plays a scale, lift and fade animation. When the animation
 * ends, the mechanic's IntValue is set to zero. GetTargetPoints returns the treasure points that
 * are still covered.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using JetBrains.Annotations;
using UnityEngine;
using System;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Core
{
  public class TreasureController
  {
    [NotNull]
    private M3Core _m3Core;

    /// <summary>
    /// Filled only by UpdateAll and empty until then.
    /// </summary>
    private readonly HashSet<TreasureCellIntMechanic> _treasureCells = new HashSet<TreasureCellIntMechanic>();

    public TreasureController(M3Core m3Core)
    {
      _m3Core = m3Core;
    }

    public void UpdateAll()
    {
      Clear();
      foreach (var cellController in _m3Core.Cells.Values)
      {
        if (cellController.TreasureLevel > 0)
        {
          _treasureCells.Add(cellController.GetMechanic<TreasureCellIntMechanic>());
        }
      }
    }

    public void Clear()
    {
      _treasureCells.Clear();
    }

    public void RevealTreasure(RectPoint[] triggerPoints = null)
    {
      foreach (var treasureCell in _treasureCells)
      {
        var points = treasureCell.GetTreasurePoints();
        RevealOne(triggerPoints, points, treasureCell);
      }
    }

    private void RevealOne(RectPoint[] triggerPoints, OrderedSet<RectPoint> points, TreasureCellIntMechanic c)
    {
      // When trigger points are given, only the first one is checked, and the treasure is skipped
      // unless its area contains it.
      if (triggerPoints != null && !points.Contains(triggerPoints[0]))
        return;

      foreach (var point in points)
      {
        CellController cell;
        _m3Core.Cells.TryGetValue(point, out cell);
        // A missing cell or any covered cell stops the reveal. For example, three points with one
        // CoverCell value of 1 reveal nothing.
        if (cell == null)
          return;
        if (cell["CoverCell"] > 0)
          return;
      }

      _m3Core.PuzzleValues.IncTarget(PuzzleTargetType.Treasures, TokenColor.All, 1);

      var treasureObject = c.GetTreasure();
      var treasureSprite = treasureObject.GetComponentInChildren<tk2dSprite>();

      var sequence = DOTween.Sequence();
      // IntValue below 3 gives the larger 1.7 scale, otherwise 1.1.
      var scale = c.IntValue < 3 ? 1.7f : 1.1f;
      sequence.Join(treasureObject.DOScale(new Vector3(scale, scale, 1), 1.4f));
      sequence.Join(treasureObject.DOMoveZ(-10, 1.4f));
      sequence.Join(treasureObject.Find("Sprite").DORotate(new Vector3(0, 0, 0), 1.4f));
      // The fade and the upward move start after the 1.4-second scale, lift and rotate group ends.
      sequence.Append(treasureSprite.DOFade(0, 0.5f));
      sequence.Join(treasureObject.DOBlendableMoveBy(new Vector3(0, 200), 0.5f));
      // IntValue is zeroed only when the whole sequence completes.
      sequence.OnComplete(() => { c.IntValue = 0; });
    }

    public IEnumerable<RectPoint> GetTargetPoints()
    {
      // The HashSet keeps points shared by several treasures only once.
      var result = new HashSet<RectPoint>();
      foreach (var treasureCell in _treasureCells)
      {
        var points = treasureCell.GetTreasurePoints();
        result.AddRange(points.Where(point =>
        {
          CellController cell;
          _m3Core.Cells.TryGetValue(point, out cell);
          if (cell == null)
            return false;
          if (cell["CoverCell"] > 0)
            return true;
          return false;
        }));
      }
      return result;
    }
  }
}
