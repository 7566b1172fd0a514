/*
 * Colour token that carries a move counter. Each completed move in M3Core puts it on
 * ReadyToActivateTokens, and Activate then lowers the counter by one. When a counter reaches zero
 * the puzzle is marked failed, and every countdown token on the board explodes in turn before the
 * UI is told the bombs blew. The counter is shown on a text mesh, saved under the "Counter"
 * argument key and changed through the shift handlers.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token {
  public class CountdownToken : AbstractColorToken, IActivatableMechanic, ICollectableMechanic, IClampedCollectable {
    private const string MovesKey = "Counter";
    private const int InitValue = 10;

    public tk2dTextMesh Text;

    private int _counter = InitValue;

    public int Counter {
      get {
        return _counter;
      }
      set {
        _counter = value;
        UpdateCounter();
      }
    }

    public override void Init(M3Core m3CoreArg) {
      base.Init(m3CoreArg);
      Singleton<M3Core>.Instance.AddJsonMechanic(GetType().Name,
          new Json.JsonMechanic() {
            Values = new Dictionary<string, int>() {
              { "tFreq", 0 },
              { "newValue", InitValue }
            }
          }
      );
      // The starting value is read back from the core's mechanic table for this type name rather
      // than taken from InitValue directly.
      Counter = Singleton<M3Core>.Instance.Mechanics[GetType().Name].Values["newValue"];
    }

    private void OnEnable() {
      Singleton<M3Core>.Instance.MoveCompletedEvent += OnMoveCompleted;
    }

    private void OnDisable() {
      Singleton<M3Core>.Instance.MoveCompletedEvent -= OnMoveCompleted;
    }

    private void OnMoveCompleted(string arg) {
      // Activate is not called here; the token is only added to the core's ready list.
      Singleton<M3Core>.Instance.ReadyToActivateTokens.Add(this);
    }

    protected override void OnPop() {
      base.OnPop();
      if (!CanBeRemovedByThisPop) {
        return;
      }

      // Only a pop that can remove the token counts one toward the CountdownTokens target and
      // plays the stone crack sound and debris.
      Core.PuzzleValues.IncTarget(PuzzleTargetType.CountdownTokens, TokenColor.All, 1);

      Core.SoundController.Play(AbstractMechanicNode<StoneMechanicNode>.Instance.StoneCrack);
      ShowDebrisTween(AbstractMechanicNode<StoneMechanicNode>.Instance.RockDebris);
    }

    protected override void UpdateSpriteColor() {
      var id = SimpleToken.GetSpriteId(sprite, _color);
      sprite.SetSprite(id);
      UpdateCounter();
    }

    public override void InitColor(TokenColor? tokenColor) {
      if (Core.loadColors && tokenColor.HasValue) {
        Color = tokenColor.Value;
      } else {
        Color = RandomColor();
      }
    }

    public void Activate() {
      // Once IsFailed reports true, counters stop ticking.
      if (Core.PuzzleValues.IsFailed) {
        return;
      }
      Counter--;
      Core.SoundController.Play(AbstractMechanicNode<CountdownMechanicNode>.Instance.TimerTick);
      UpdateCounter();

      if (Counter <= 0) {
        var seq = DOTween.Sequence();

        // This token is moved to the front so its blast plays first. With three countdown tokens
        // the sequence runs three callbacks 0.3 s apart, 0.9 s in all, before OnBombsBlow.
        var all = Core.tokens.Values.OfType<CountdownToken>().ToList();
        all.Remove(this);
        all.Insert(0, this);

        for (int i = 0; i < all.Count; i++) {
          var token = all[i];
          seq.AppendCallback(() => { token.ShowBlowFx(); Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.Explosion); });
          seq.AppendInterval(0.3f);
        }

        seq.OnComplete(() => { Core.UIController.OnBombsBlow(); });
        // Failure is set at once, while the explosion sequence is still playing.
        Core.PuzzleValues.SetFailed();
      }
    }

    protected override void LoadArgsImpl(JsonArgs args) {
      if (args == null || args.ints.IsEmpty()) {
        return;
      }
      Counter = args.ints[MovesKey];
    }

    public override JsonArgs GetArgs() {
      var args = base.GetArgs();
      args.ints.Add(MovesKey, Counter);
      return args;
    }

    private void UpdateCounter() {
      Text.text = Counter.ToString();
    }

    public override void OnShiftPlus() {
      Counter++;
    }

    public override void OnShiftMinus() {
      // Lowering stops at 1 and also caps the value at 99, while OnShiftPlus has no cap. From 150,
      // one step down gives 99; from 1, the value stays 1.
      Counter = Mathf.Clamp(Counter - 1, 1, 99);
    }

    public PuzzleTargetType PuzzleTargetType {
      get {
        return PuzzleTargetType.CountdownTokens;
      }
    }

    public int[] GetClampRange() {
      // The lower bound equals the number of countdown tokens on the board.
      var count = Core.tokens.Values.OfType<CountdownToken>().Count();
      return new[] { count, int.MaxValue };
    }
  }
}
