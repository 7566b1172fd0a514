/*
 * Collectable honey jar that joins every neighbour pop. Popping plays a crack sound and debris and
 * sets a flag. When the jar then leaves the model, a HoneyToken is added at its point and marked
 * justFromJar. Removal without a prior pop adds nothing, and Clear resets the flag.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Grids;
using UnityEngine;
using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Token {
  public class HoneyJarToken : AbstractToken, ICollectableMechanic, ICanUpdateTarget {
    private bool _poppped;

    protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set) {
      // Unconditional, unlike the duplicator and gun, which join only while free, and the ice
      // cube, which joins only at Level 0.
      set.Add(this);
    }

    private void OnEnable() {
      OnRemovedFromModelEvent += OnRemove;
    }

    private void OnDisable() {
      OnRemovedFromModelEvent -= OnRemove;
    }

    public void UpdateTarget() {
      M3EditorUtils.UpdateTarget(PuzzleTargetType, false);
    }
    public PuzzleTargetType PuzzleTargetType {
      get {
        return PuzzleTargetType.Honey;
      }
    }

    public bool CanChangeCollectableNumber {
      get {
        return false;
      }
    }

    protected override void OnPop() {
      Core.SoundController.Play(AbstractMechanicNode<ConeMechanicNode>.Instance.CrackSound);
      ShowDebrisTween(AbstractMechanicNode<GooMechanicNode>.Instance.Debris);
      _poppped = true;
    }

    private void OnRemove() {
      if (!_poppped) {
        return;
      }

      var token = Core.AddByPoint<HoneyToken>(Point);
      token.OnVisualPositionChangedEvent(true, true);
      token.justFromJar = true;
    }

    public override void Clear() {
      base.Clear();
      _poppped = false;
    }
  }
}
