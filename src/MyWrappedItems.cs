/*
 * Base for wrapped item lists that draws each item's picture with a factor of 0.6 and finds an
 * item's Sprite child by key.
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.TK2DEasyBinding.Extensions;
using UnityEngine;


public abstract class MyWrappedItems<T> : LibWrappedItems<T> {

    protected override void SetPicture(tk2dItemBinding item, GameObject go) {
        M3UIController.SetPrettyPicture(item.GameObject.gameObject, go, 0.6f);
    }

    public Transform GetGOByPuzzleTargetType(T puzzleTargetInst) {
        tk2dItemBinding binding;
        // A missing key leaves binding null, so the method returns null.
        _itemBindings.TryGetValue(puzzleTargetInst, out binding);
        return binding == null ? null : binding.GameObject.transform.Find("Sprite");
    }
}
