/*
 * Collectable egg token that is never removed by a pop. While enabled, it keeps Core.EggCounter in
 * step with the model, adding one when it enters and subtracting one when it leaves.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token {
  public class EggToken : AbstractToken, ICollectableMechanic {
    public override bool CanBeRemovedByThisPop {
      get {
        return false;
      }
    }

    private void OnEnable() {
      OnRemovedFromModelEvent += OnRemoved;
      OnAddedToModelEvent += OnAdded;
    }

    private void OnDisable() {
      OnRemovedFromModelEvent -= OnRemoved;
      OnAddedToModelEvent -= OnAdded;
    }

    private void OnRemoved() {
      Core.EggCounter--;
    }

    private void OnAdded() {
      Core.EggCounter++;
    }

    public PuzzleTargetType PuzzleTargetType {
      get {
        return PuzzleTargetType.Eggs;
      }
    }
  }
}
