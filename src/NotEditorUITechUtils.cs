/*
 * Implements IUtils for play: lily pad token sprites are hidden, and teleport numbers are not
 * shown. Each token part is matched against mark prefabs held by mechanic-node singletons, and its
 * editor-only child or sprite is hidden or made fully transparent.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using UnityEngine;

internal class NotEditorUITechUtils : IUtils
{
    public void UpdateLillyPad(CellController cell)
    {
        cell.Token.sprite.gameObject.SetActive(false);
    }

    public void UpdateTokenPartView(Transform prefab, Transform partTr)
    {
        // Each check compares the prefab reference the part was made from, and the checks run
        // independently of one another.
        if (prefab == CellMechanicNode.Instance.ProductiveMark)
            partTr.Find("Center").gameObject.SetActive(false);
        if (prefab == CellMechanicNode.Instance.ColorFixedMark)
            partTr.Find("Center").gameObject.SetActive(false);
        if (prefab == CellMechanicNode.Instance.BombLock)
            partTr.GetComponent<tk2dBaseSprite>().SetAlpha(0);

        // Hiding the teleport number text here fits with UpdateTeleportUI doing nothing in this
        // class.
        if (prefab == TeleportMechanicNode.Instance.EntryMark || prefab == TeleportMechanicNode.Instance.ExitMark )
            partTr.Find("Text").gameObject.SetActive(false);

        if (prefab == WaterMechanicNode.Instance.ArrowMark)
            partTr.Find("Arrow").GetComponent<tk2dBaseSprite>().SetAlpha(0);
    }

    public void UpdateTeleportUI(CellController cell, int teleportNumber)
    {
    }
}
