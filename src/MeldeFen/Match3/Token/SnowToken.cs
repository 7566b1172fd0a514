/*
 * A non-interactive snow token whose Snow value is kept between 1 and 3. A neighbouring pop adds
 * the token to the pop set, but it is removed only at Snow 1 or below, or by a tractor pop. The
 * HasBlackie flag is saved and loaded through JSON flags and spawns or despawns a child sprite. On
 * pop, that sprite flies to the Blackies target counter.
 */
using System;
using System.Collections.Generic;
using Assets;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
  public class SnowToken : AbstractToken, ICanUpdateTarget
  {
    private bool _hasBlackie;

    public override bool IsInteractive { get { return false; } }

    protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
    {
      set.Add(this);
    }

    public override void Clear()
    {
      base.Clear();
      HasBlackie = false;
    }

    public bool HasBlackie
    {
      get { return _hasBlackie; }
      set
      {
        _hasBlackie = value;
        var pool = Singleton<M3Core>.Instance.Pool;
        
        // Clearing the flag finds the child named Blackie, moves it back under the pool's
        // transform, and despawns it.
        if (!_hasBlackie)
        {
          var grandChild = transform.Find("Blackie");
          if (grandChild != null)
          {
            grandChild.parent = pool.Transform;
            pool.Despawn(grandChild);
          }
          return;
        }
        var tr = pool.Spawn(AbstractMechanicNode<SnowMechanicNode>.Instance.ItemInSnow);
        tr.name = "Blackie";
        var tk = tr.GetComponent<tk2dBaseSprite>();
        // Random.Range with ints excludes the upper bound, so the sprite is BlackieInSnow1, 2 or
        // 3.
        tk.SetSprite("BlackieInSnow" + UnityEngine.Random.Range(1, 4));
        tk.SetAlpha(1);
        tr.parent = transform;
        tr.ResetScale();
        tr.localPosition = new Vector3(0, 0, -0.15f);
      }
    }

    public void UpdateSnowView()
    {
      var mech = GetMechanic<SnowIntMechanic>("Snow");
      mech.UpdateSnowView();
    }

    public override bool CanBeRemovedByThisPop { get { return this["Snow"] <= 1 || popContext.byTractor; } }

    protected override void LoadArgsImpl(JsonArgs args)
    {
      // Clamping runs before the early return, so a Snow value of 5 becomes 3 and 0 becomes 1 even
      // when no flags were saved.
      this["Snow"] = Mathf.Clamp(this["Snow"], 1, 3);
      if (args == null || args.flags.IsEmpty())
        return;
      HasBlackie = args.flags["HasBlackie"];
      UpdateSnowView();
    }

    public override JsonArgs GetArgs()
    {
      var args = base.GetArgs();
      args.flags.Add("HasBlackie", HasBlackie);
      return args;
    }

    protected override void OnPop()
    {
      BlackieFlight();
    }

    void BlackieFlight()
    {
      if (HasBlackie == false)
        return;
      var blackie = transform.Find("Blackie");
      if (blackie == null)
        return;
      // The target count is raised and the view refreshed before the flight starts, so the counter
      // changes at once.
      Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.SavedBlackieSound, 1f);
      Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All, 1);
      Core.UpdateTargetsView();
      var seq = DOTween.Sequence();
      // Detached so the flight no longer follows the token. It rises 50 units in 0.3s, flies to
      // the target in 1.5s, fades out in 0.2s, and goes back to the pool when the sequence is
      // killed.
      blackie.parent = null;
      blackie.SetLocalZ(-5);
      seq.Append(blackie.DOBlendableLocalMoveBy(new Vector3(0, 50, -5), 0.3f));
      var target = Core.GetFlightTarget(PuzzleTargetType, TokenColor.All);
      seq.Append(blackie.DOMove(target, 1.5f).SetEase(Ease.InQuad));
      seq.Append(blackie.GetComponent<tk2dBaseSprite>().DOFade(0, 0.2f));
      seq.OnKill(() => Core.Pool.Despawn(blackie));
    }

    PuzzleTargetType PuzzleTargetType { get { return PuzzleTargetType.Blackies; } }

    #region IUpdateTarget

    public void UpdateTarget()
    {
      if (!HasBlackie)
        return;
      M3EditorUtils.UpdateTarget(PuzzleTargetType.Blackies, true, true);
    }

    public bool CanChangeCollectableNumber
    {
      get { return false; }
    }

    #endregion
  }
}
