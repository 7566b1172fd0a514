/*
 * A fixed, non-interactive part of a tray token that passes everything on to its host. A
 * neighbouring pop adds the host to the pop set, and its own pop locks the host and pops it. When
 * the part is removed from the model, whatever sits at the host's point is removed too. Init must
 * set the host before any of this runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Extensions.Animation;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;
using UnityEngine.UI;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
 public class TrayTokenPart : MeldeFen.Match3.Code.Token.AbstractToken
 {
  private MeldeFen.Match3.Code.Mechanic.Token.TrayToken _host;

  public override bool IsFixed { get { return true; } }

  public override bool IsInteractive { get { return false; } }

  public override bool CanBeRemovedByThisPop { get { return false; } }

  protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
  {
   set.Add(_host);
  }

  protected override void OnPop()
  {
   Core.Lock(new HashSet<AbstractToken> { _host }, "Lock");
   _host.Pop(popContext, false, 0.1f);
  }

  public void Init(MeldeFen.Match3.Code.Mechanic.Token.TrayToken host)
  {
   _host = host;
  }

  /// <summary>
  /// Handlers are attached on enable and detached on disable, so a re-enabled part is subscribed
  /// only once.
  /// </summary>
  private void OnEnable()
  {
   OnRemovedFromModelEvent += OnRemoved;
   OnAddedToModelEvent += OnAdded;
  }

  private void OnAdded()
  {
  }

  private void OnRemoved()
  {
   Core.RemoveByPoint(_host.Point);
  }

  private void OnDisable()
  {
   OnRemovedFromModelEvent -= OnRemoved;
   OnAddedToModelEvent -= OnAdded;
  }
 }
}
