/*
 * Defines the ForestDay quest as a list of steps, plus the helpers that place each step's prefabs
 * in the scene. All placement goes through AttachQuestObjects, which keeps a named container under
 * a root transform. It keeps children that already match a requested prefab, fades out and
 * destroys the rest, then instantiates whatever is missing. Step actions show an item in a shared
 * center container after a tweened delay and later clear it by passing no prefabs, while
 * AlterRoomIfDone rebuilds the kitchen's own container.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using DG.Tweening;
using Gamelogic.Extensions;
using Tree.Code.Game.Bugster.Bugster_Secret_Note;
using Tree.Nodes;
using UnityEngine;
using static TaskView;

namespace Tree.Code.Tasks
{

  public class Quests
  {
    private static TweenCallback dey;

    /// <summary>
    /// Looks up QuestObjectsRoot by name on every call and spawns into its QuestObjectsInCenter
    /// container at local (0, 0, -20); with no prefabs it clears that container.
    /// </summary>
    private static void AttachQuestObjectsToCenter(params Transform[] prefabs)
    {
      AttachQuestObjects(
          "QuestObjectsInCenter",
          GameObject.Find("QuestObjectsRoot").transform, new Vector3(0, 0, -20),
          prefabs
      );
    }

    /// <summary>
    /// Runs the placement as a callback after an interval and returns the sequence so callers can
    /// append more steps, as the banner step does with confetti.
    /// </summary>
    private static Sequence AttachQuestObjectsToCenter(float delay, params Transform[] prefabs)
    {
      var seq = DOTween.Sequence();
      seq.AppendInterval(delay);
      seq.AppendCallback(() =>
      {
        AttachQuestObjectsToCenter(prefabs);
      });
      return seq;
    }

    private static void AttachQuestObjects(Transform goodRoot, params Transform[] prefabs)
    {
      AttachQuestObjects("QuestObjects", goodRoot, null, prefabs);
    }

    /// <summary>
    /// A child counts as present when its name starts with a prefab's name, which still holds after
    /// Instantiate appends "(Clone)"; a null initPos leaves instances at their instantiated
    /// position apart from z.
    /// </summary>
    private static void AttachQuestObjects(string rootName, Transform goodRoot, Vector3? initPos, params Transform[] prefabs)
    {
      Transform questObjectsTransform = goodRoot.Find(rootName);
      // The container is created on first use and reused afterwards, so later calls replace its
      // contents instead of stacking containers.
      if (questObjectsTransform == null)
      {
        var questObjects = new GameObject(rootName);
        questObjects.transform.SetParent(goodRoot);
        questObjectsTransform = questObjects.transform;
      }

      var exist = new List<Transform>();
      var remove = new List<Transform>();
      for (var i = 0; i < questObjectsTransform.childCount; i++)
      {
        var tr = questObjectsTransform.GetChild(i);
        remove.Add(tr);
      }
      foreach (Transform tr in questObjectsTransform)
      {
        foreach (var item in prefabs)
        {
          // Prefix test: one child may match several prefabs, and a prefab may be added to exist
          // more than once, which only feeds the Contains check below.
          if (tr.name.StartsWith(item.name))
          {
            exist.Add(item);
            remove.Remove(tr);
          }
        }
      }

      foreach (var item in remove)
      {
        var child = item;
        // The child is destroyed in the tween's OnKill callback, so it stays in the hierarchy
        // until its fade is killed.
        item.FancyFadeUp(0f, 0.5f).OnKill(() =>
        {
          GameObject.Destroy(child.gameObject);
        });
      }
      questObjectsTransform.ResetLocalPosition();
      foreach (Transform prefab in prefabs)
      {
        // Prefabs already represented by a child are skipped, so a repeated call with the same
        // list creates nothing new.
        if (exist.Contains(prefab))
          continue;

        AttachQuestObject(prefab, questObjectsTransform, initPos);
      }
    }

    private static void AttachQuestObject(Transform prefab, Transform root, Vector3? initPos)
    {
      Transform inst = GameObject.Instantiate(prefab, root);
      // Z is set to -4 first, and a supplied initPos then replaces the whole local position, so
      // center objects end up at z -20.
      inst.transform.SetLocalZ(-4);
      if (initPos != null)
      {
        inst.transform.localPosition = initPos.Value;
      }
      inst.ShakeScaleBounce();
    }

    /// <summary>
    /// A missing key leaves step at 0; the step is compared with ForestDay's step count whatever
    /// the key, so with six steps a saved 6 or more counts as done.
    /// </summary>
    public static bool IsQuestDone(string key)
    {
      int step;
      State.StateHolder.Instance.Save.TreeState.QuestStates.TryGetValue(key, out step);
      return step >= ForestDayQuest.Defs.Count;
    }

    /// <summary>
    /// Actions key 0 shows the step's prefab in the center container and key 1 clears it;
    /// AlterRoomIfDone must list every room object to keep, because unlisted ones fade out.
    /// </summary>
    public static QuestDef ForestDayQuest = new QuestDef()
    {
      Defs = new List<QuestStepDef>
       {
         new QuestStepDef
         {
           Title = "Посмотреть на календарь",
           Dialog = new [] {
            "Хм... Похоже, что скоро праздник.",
            "Каждый год мы празднуем День леса. Мы должны успеть приготовить праздничный пирог!",
            "Только где же рецепт? Кажется он был где-то на кухне...",
           },
           FloorIndex = "Kitchen",
         },
         new QuestStepDef
         {
           Title = "Поискать на кухне",
           Dialog = new [] {
            "А вот и он! Рецепт найден.",
            "Так, теперь нужно собрать необходимые ингридиенты.",
           },
           FloorIndex = "Kitchen",
           Actions = new Dictionary<int, Action>()
           {
             { 0, () =>  {
                 AttachQuestObjectsToCenter(
                     1,
                     AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Recipe
                 );
               }
             },
             { 1, () =>  {
                 AttachQuestObjectsToCenter();
               }
             },
           },
         },
         new QuestStepDef
         {
           Title = "Найти муку и яйца",
           FloorIndex = "Kitchen",
           Dialog = new [] {
            "Отлично!",
            "Но чего-то еще не хватает...",
           },
           Actions = new Dictionary<int, Action>()
           {
             { 0, () =>  {
                 AttachQuestObjectsToCenter(
                     0.25f,
                     AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Item1
                 );
               }
             },
             { 1, () =>  {
                 AttachQuestObjectsToCenter();
               }
             },
           },
           AlterRoomIfDone = (goodRoot) => {
             AttachQuestObjects(goodRoot,
                 AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Item1
             );
           },
         },
         new QuestStepDef
         {
           Title = "Найти сахар и шишки",
           FloorIndex = "Kitchen",
           Dialog = new [] {
            "Отлично!",
            "Теперь у нас есть, все что нужно. Можно начинать готовить!",
           },
           Actions = new Dictionary<int, Action>()
           {
             { 0, () =>  {
                 AttachQuestObjectsToCenter(
                     0.25f,
                     AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Item2
                 );
               }
             },
             { 1, () =>  {
                 AttachQuestObjectsToCenter();
               }
             },
           },
           AlterRoomIfDone = (goodRoot) =>
           {
             // Item1 stays listed so it is not faded out when Item2 joins it.
             AttachQuestObjects(goodRoot,
                 AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Item1,
                 AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Item2
             );

           },
         },
         new QuestStepDef
         {
           Title = "Приготовить пирог",
           FloorIndex = "Kitchen",
           Dialog = new [] {
            "Пирог получился просто отличный!",
            "Теперь мы можем достойно провести день леса.",
           },
           Actions = new Dictionary<int, Action>()
           {
             { 0, () =>  {
                 AttachQuestObjectsToCenter(
                     0.25f,
                     AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Pie
                 );
                 // Passing no prefabs clears the kitchen's container, removing the ingredients as
                 // the pie appears.
                 var kitchen = FloorController.GetByIndex(
                   FloorController.RoomKeyToIndexMap["Kitchen"]);
                 AttachQuestObjects(kitchen.GetGoodRoot());
               }
             },
             { 1, () =>  {
                 AttachQuestObjectsToCenter();
               }
             },
           },
           AlterRoomIfDone = (goodRoot) =>
           {
             // The pie alone replaces both ingredients, and the final step keeps the same set.
             AttachQuestObjects(goodRoot,
                 AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Pie
             );
           },
         },
         new QuestStepDef
         {
           Title = "Отметить праздник",
           FloorIndex = "Kitchen",
           Dialog = new [] {
            "Ура!",
            "Духи леса будут счастливы, что мы не забыли о них сегодня.",
           },
           Actions = new Dictionary<int, Action>()
           {
             { 0, () =>  {
                 // Confetti plays only after the delay and the banner placement, because the
                 // callback is appended to the returned sequence.
                 AttachQuestObjectsToCenter(0.25f,
                    AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Banner
                 ).AppendCallback(() => {
                    Singleton<TreeView>.Instance.Confetti.Play();
                 });
               }
             },
             { 1, () =>  {
                 AttachQuestObjectsToCenter();
               }
             },
           },
           AlterRoomIfDone = (goodRoot) =>
           {
             AttachQuestObjects(goodRoot,
                 AbstractTreeNode<ForestDayQuestMechanicNode>.Instance.Pie
             );
           },
         },
       },
      AlterRoomKey = "Kitchen",
    };

    /// <summary>
    /// Has no entries, so any loop over it does nothing.
    /// </summary>
    public static readonly string[] KnownQuests = new string[]
    {
    };
  }
}
