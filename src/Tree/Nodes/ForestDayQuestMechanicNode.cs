/*
 * Holds the prefab transforms that Quests places for each ForestDay step, read through the node's
 * Instance.
 */
using UnityEngine;

namespace Tree.Nodes
{
  public class ForestDayQuestMechanicNode : AbstractTreeNode<ForestDayQuestMechanicNode>
  {
    public Transform Recipe;
    public Transform Item1;
    public Transform Item2;
    public Transform Pie;
    public Transform Banner;
  }
}
