/*
 * Closes the generic ItemsController over TaskView and adds no members, giving a concrete,
 * non-generic type to reference.
 */
using System;
using Assets.Scripts;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using Items;
using Items.Common;
using Items.Common.Autobind;
using State;
using Tree.Assets.Scripts;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace Tree.Code.Tasks
{
  public class TasksView : ItemsController<TaskView>
  {

  }
}
