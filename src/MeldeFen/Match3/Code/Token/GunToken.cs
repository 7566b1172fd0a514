/*
 * Fixed, non-interactive gun that faces one of four directions and starts with two charges. A pop
 * queues it for activation while charges remain, including a neighbour pop while the gun is free.
 * Each Activate shoots along the facing, popping the cells it reaches and animating a bullet.
 * After the last charge the gun pops itself. Rotate changes the facing, which is saved under
 * "rotation".
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Utils;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token {

  public class GunToken : AbstractToken, IActivatableMechanic, IRotatable {
    public tk2dTextMesh ChargesText;

    /// <summary>
    /// Indexed by _rotation; the first four child objects are the matching direction views.
    /// </summary>
    private readonly RectPoint[] _directions = { RectPoint.South, RectPoint.East, RectPoint.North, RectPoint.West };
    private int _charges = 2;
    private int _rotation;
    private int _cachedVictimsCount;

    public override bool IsFixed {
      get {
        return true;
      }
    }

    public override bool IsInteractive {
      get {
        return false;
      }
    }

    public override void Clear() {
      base.Clear();
      _charges = 2;
      UpdateTextView();
      UpdateRotationView();
    }

    private void UpdateRotationView() {
      for (int i = 0; i < _directions.Length; i++) {
        transform.GetChild(i).gameObject.SetActive(i == _rotation);
      }
    }

    public override OrderedSet<RectPoint> SelectVictims() {
      return new OrderedSet<RectPoint> { Point };
    }

    public override bool CanDestroyStone {
      get {
        return true;
      }
    }

    private OrderedSet<RectPoint> GetPoints() {
      var victims = new OrderedSet<RectPoint>();

      var direction = _directions[_rotation];
      var p = Point + direction;
      AbstractToken token;
      Core.tokens.TryGetValue(p, out token);
      // The walk passes through empty cells, through tokens that are neither fixed nor bombs, and
      // through any moving token. Locked bombs on the way are skipped. It stops at a missing or
      // hidden cell, or at a still fixed or bomb token, which is added as the last victim.
      // Example: a gun at (2,2) facing East, with (3,2) empty, (4,2) simple and (5,2) fixed, gets
      // three victims.
      while (!Core.IsNoCellOrHidden(p) && (token == null || !token.IsFixed && !token.IsBomb || token.IsMoving)) {
        var bomb = token as AbstractBomb;
        var isNotLocked = bomb == null || !bomb.IsBombLocked;
        if (token == null || isNotLocked) {
          victims.Add(p);
        }
        p += direction;
        Core.tokens.TryGetValue(p, out token);
      }
      if (!Core.IsNoCellOrHidden(p) && token != null) {
        victims.Add(p);
      }

      // Cached for LaunchBulletTween, so GetPoints must run before the tween.
      _cachedVictimsCount = victims.Count;
      return victims;
    }

    protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set) {
      if (IsFree) {
        set.Add(this);
      }
    }

    protected override void OnPop() {
      if (_charges > 0) {
        Core.ReadyToActivateTokens.Add(this);
      }
    }

    public override void Fade(float target, float duration, float delay = 0f) {
      base.Fade(target, duration, delay);
      ChargesText.DOFade(target, duration).SetDelay(delay);
    }

    private void UpdateTextView() {
      ChargesText.text = _charges.ToString();
    }

    private void LaunchBulletTween() {
      var initZ = transform.localPosition.z;
      // The gun is raised to z -6 during the shot and restored when the projectile tween is
      // killed.
      transform.SetLocalZ(-6);

      var projectile = Core.Pool.Spawn(AbstractMechanicNode<GunMechanicNode>.Instance.Projectile);
      var startPoint = transform.localPosition;
      startPoint.z = -5;
      projectile.localPosition = startPoint;
      var direction = _directions[_rotation];
      // The bullet travels one cell side per victim. Three victims with simulationDurationPerCell
      // at 0.187 take 0.3 s.
      var targetPos = startPoint + new Vector3(direction.X, direction.Y, 0) * Core.Side * _cachedVictimsCount;
      projectile.DOLocalMove(targetPos, 0.1f * _cachedVictimsCount * (Core.simulationDurationPerCell / 0.187f)).SetEase(Ease.Linear).OnKill(() => {
        Core.Pool.Despawn(projectile);
        transform.SetLocalZ(initZ);
      });
      Core.SoundController.Play(AbstractMechanicNode<GunMechanicNode>.Instance.GunShot);
    }

    public void Rotate() {
      _rotation = (_rotation + 1) % 4;
      UpdateRotationView();
    }

    public override bool CanBeRemovedByThisPop {
      get {
        // The gun becomes removable only once no charges remain.
        return base.CanBeRemovedByThisPop && !(_charges > 0);
      }
    }

    protected override void LoadArgsImpl(JsonArgs args) {
      if (args == null || args.ints.IsEmpty()) {
        return;
      }
      _rotation = args.ints["rotation"];
      UpdateRotationView();
    }

    public override JsonArgs GetArgs() {
      var args = base.GetArgs();
      args.ints.Add("rotation", _rotation);
      return args;
    }

    public void Activate() {
      if (!IsFree || _charges < 0) {
        return;
      }

      if (_charges > 0) {
        var victims = GetPoints();
        // The shot's pops do not affect neighbours.
        Core.PopTokens(new M3Core.PopContext {host = this, points = victims, tokens = Core.Lock(Core.GetBombReadyTokensByPoints(victims)), affectNeighbours = false});
        LaunchBulletTween();
      }
      // Two charges give two shots. The first leaves 1 and returns; the second leaves 0, and the
      // gun then pops itself below.
      _charges--;
      UpdateTextView();

      if (_charges > 0) {
        return;
      }
      Core.PopTokens(new M3Core.PopContext {tokens = Core.Lock(new HashSet<AbstractToken> {this})});
    }
  }
}
