/*
 * Base for lists of puzzle targets. Each item shows the target's prefab picture for its color and
 * a progress label, and it counts as checked once the collected value reaches the amount.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mock
{
	public abstract class AbstractTargetWrappedItems : MyWrappedItems<PuzzleTargetInst>
    {
        protected AbstractTargetWrappedItems()
            : base()
        {
        }

        protected override UnityEngine.GameObject GetGOByTarget(PuzzleTargetInst target)
        {
            return Singleton<M3Prefabs>.Instance.GetGOByTargetTypeInst(target, target.tokenColor);
        }

        protected override string GetTextByTarget(PuzzleTargetInst target)
        {
            // With a value of 3 and an amount of 10 the label reads 3/10; at 10/10, IsChecked
            // turns true.
            return Singleton<M3Core>.Instance.PuzzleValues.GetValue(target.Type, target.tokenColor) + "/" + target.amount;
        }

        protected override bool IsChecked(PuzzleTargetInst target)
        {
            return Singleton<M3Core>.Instance.PuzzleValues.GetValue(target.Type, target.tokenColor) >= target.amount;
        }
    }

}
