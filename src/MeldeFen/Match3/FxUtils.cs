using DG.Tweening;
using MeldeFen.Match3.Code.Mechanic.Node;
using UnityEngine;

namespace Assets.MeldeFen.Match3
{
    public static class FxUtils
    {
        /// <summary>
        /// Floats a text up from the position for 1.5 s, then returns it to the pool; nothing is
        /// shown while the board hides floating texts.
        /// </summary>
        public static void ShowFloatingText(string text, Vector3 initPos, Transform prefab = null)
        {
            var core = M3Core.Instance;
            if (core.hideFloadingText) return;
            var tr = core.Pool.Spawn(prefab ?? AbstractMechanicNode<CellMechanicNode>.Instance.Text);
            tr.GetComponentInChildren<tk2dTextMesh>().text = text;
            tr.position = initPos;
            tr.SetLocalZ(-50);
            var seq = DOTween.Sequence();
            seq.Append(tr.DOMoveY(initPos.y + 100, 1.5f));
            seq.OnKill(() => core.Pool.Despawn(tr));
        }

        public static void SetAlpha(this tk2dBaseSprite sprite, float alpha)
        {
            var color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
