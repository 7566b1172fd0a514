/*
 * Fixed, non-interactive token with a three-step timer that turns simple tokens into its own
 * colour. Each pop lowers the timer, including a neighbour pop while the token is free, but never
 * removes the token. At zero it joins the core's ready list, and Activate converts up to four
 * random tokens and restarts the timer. Its colour is changed through the shift handlers and saved
 * under "dupColor".
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts;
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
  public class DuplicatorToken : AbstractToken, IActivatableMechanic {
    private const int TimerInitValue = 3;

    public tk2dTextMesh TimerText;
    public tk2dSprite TokenSprite;
    public tk2dSprite[] Lamps;

    private TokenColor _tokenColor = TokenColor.Orange;
    private int _timer = TimerInitValue;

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
      _timer = TimerInitValue;
      _tokenColor = TokenColor.Orange;
      UpdateTextView();
      UpdateSprite();
    }

    public void ShiftColor(int shift) {
      _tokenColor = M3Common.ShiftColorBy(DuplicatorColor, shift);
      UpdateSprite();
    }

    private void UpdateSprite() {
      TokenSprite.SetSprite(SimpleToken.GetSpriteId(TokenSprite, DuplicatorColor));
    }

    protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set) {
      if (IsFree) {
        set.Add(this);
      }
    }

    protected override void OnPop() {
      _timer--;
      UpdateTextView();
      if (_timer <= 0) {
        Core.ReadyToActivateTokens.Add(this);
      }
    }

    public void Activate() {
      LaunchTokens();
      _timer = TimerInitValue;
      UpdateTextView();
    }

    public override void OnShiftPlus() {
      ShiftColor(1);
      // The core's colour weights are recomputed after each colour change.
      Core.UpdateColorWeights();
    }

    public override void OnShiftMinus() {
      ShiftColor(-1);
      Core.UpdateColorWeights();
    }

    private void LaunchTokens() {
      // Candidates are free, non-moving simple tokens that are not already in the duplicator's
      // colour.
      var tokens = Core.tokens.Values.Where(t => t.IsFree && !t.IsMoving && t is SimpleToken && !(t.Color == DuplicatorColor)).ToList();

      var maxCount = 4;
      // At most four are taken: with two candidates only two are converted, and with none nothing
      // is.
      var count = Mathf.Clamp(maxCount, 0, tokens.Count);
      tokens.Shuffle();

      var victims = new HashSet<AbstractToken>();
      for (var i = 0; i < count; i++) {
        victims.Add(tokens[i]);
      }

      ShowAppearenceFx();
      Core.SoundController.Play(AbstractMechanicNode<DuplicatorMechanicNode>.Instance.DuplicatorSound);

      foreach (var victim in victims) {
        var point = Point;
        var victimPoint = victim.Point;
        victim.ShopPopFx();
        // The old token leaves the model at once, and a new simple token of the duplicator's
        // colour takes its point. The new token's transform starts at the duplicator's cell, in
        // front at z -5, and is marked as moving.
        Core.RemoveTokenFromModel(victimPoint);
        var newToken = Core.AddByPoint(victimPoint, Singleton<M3Prefabs>.Instance.GetTokenByName("SimpleToken"), DuplicatorColor) as SimpleToken;
        newToken.SimplySetColor(DuplicatorColor);
        var tr = newToken.transform;
        var position = Core.map[point];
        position.z = -5f;
        tr.position = position;
        Core.MarkAsMoving(newToken);
        var seq = DOTween.Sequence();
        seq.SetDelay(0.1f);
        // Flight time grows with distance and starts after a 0.1 s delay. A victim four cells away
        // takes 0.3 + 0.15 × 4 = 0.9 s.
        seq.Append(tr.DOMove(Core.map[newToken.Point], (0.3f + 0.15f*point.DistanceFrom(victimPoint))).SetEase(Ease.InQuad).OnComplete(() => {
          Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.TokenFall);
        }).OnKill(() => {
          Core.Pool.Despawn(victim.transform);
          Core.ClearMovingMark(newToken, "NewToken here");
          Core.GoingToPopAttempt.Add(newToken);
          Core.Gravity.TEST_MarkedForFallDown[newToken.Point.X] = true;
        }));
      }
    }

    private void UpdateTextView() {
      TimerText.text = _timer.ToString();

      for (int i = 0; i < Lamps.Length; i++) {
        // Lamps light from the lowest index as the timer falls. With three lamps, timer 3 lights
        // none and timer 1 lights lamps 0 and 1.
        Lamps[i].gameObject.SetActive(i < Lamps.Length - _timer);
      }
    }

    public override bool CanBeRemovedByThisPop {
      get {
        return false;
      }
    }

    public TokenColor DuplicatorColor {
      get {
        return _tokenColor;
      }
    }

    protected override void LoadArgsImpl(JsonArgs args) {
      if (args == null || !args.ints.ContainsKey("dupColor")) {
        return;
      }
      _tokenColor = (TokenColor) args.ints["dupColor"];
      UpdateSprite();
    }

    public override JsonArgs GetArgs() {
      var args = base.GetArgs();
      args.ints.Add("dupColor", (int)_tokenColor);
      return args;
    }
  }
}
