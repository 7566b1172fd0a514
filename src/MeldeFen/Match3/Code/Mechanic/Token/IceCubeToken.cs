/*
 * Non-interactive ice cube with two strengths. At Level 1 a pop only drops it to Level 0. The next
 * pop plays crack and debris and counts one toward the IceCubes target. It can be removed, and can
 * join a neighbour's pop, only at Level 0.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token {
  public class IceCubeToken : AbstractToken, ICollectableMechanic, ICanUpdateTarget {
    private int _level = 1;

    private int Level {
      get {
        return _level;
      }
      set {
        _level = value;
        UpdateView();
      }
    }

    private void UpdateView() {
      var spriteNames = new[] { "Ice", "Ice1" };
      // Level indexes this array, so Level 1 shows "Ice1" and Level 0 shows "Ice".
      sprite.SetSprite(spriteNames[Level]);
    }

    public override bool IsInteractive {
      get {
        return false;
      }
    }

    public override void Clear() {
      Level = 1;
    }

    public override bool CanBeRemovedByThisPop {
      get {
        return Level <= 0;
      }
    }

    protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set) {
      // At Level 1 a neighbour pop does not add this token to the set.
      if (Level == 0) {
        set.Add(this);
      }
    }

    protected override void OnPop() {
      if (Level > 0) {
        Level--;
        return;
      }

      Core.SoundController.Play(AbstractMechanicNode<StoneMechanicNode>.Instance.StoneCrack);
      ShowDebrisTween(AbstractMechanicNode<IceMechanicNode>.Instance.DebrisIce);

      Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All, 1);
    }

    public PuzzleTargetType PuzzleTargetType {
      get {
        return PuzzleTargetType.IceCubes;
      }
    }

    public void UpdateTarget() {
      M3EditorUtils.UpdateTarget(PuzzleTargetType, false);
    }

    public bool CanChangeCollectableNumber {
      get {
        return false;
      }
    }
  }
}
