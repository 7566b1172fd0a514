/*
 * Implements IUtils for editing: lily pad tokens show at half opacity, token part views stay
 * unchanged, and teleport marks display their teleport number.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3;
using UnityEngine;

internal class EditorUITechUtils : IUtils
{
    public void UpdateLillyPad(CellController cell)
    {
        cell.Token.sprite.SetAlpha(.5f);
    }

    public void UpdateTokenPartView(Transform prefab, Transform partTr)
    {
    }

    public void UpdateTeleportUI(CellController cell, int teleportNumber)
    {
        Transform teleportExitMark;
        // A mark missing from cell.parts leaves its variable null, so the checks below skip it.
        cell.parts.TryGetValue("teleportExitMark", out teleportExitMark);
        Transform teleportEntryMark;
        cell.parts.TryGetValue("teleportEntryMark", out teleportEntryMark);

        if (teleportExitMark != null)
        {
            var mesh = teleportExitMark.Find("Text").GetComponent<tk2dTextMesh>();
            // Concatenating with an empty string turns the number into text, e.g. 3 becomes "3".
            mesh.text = string.Empty + teleportNumber;
        }
        if (teleportEntryMark != null)
        {
            var mesh = teleportEntryMark.Find("Text").GetComponent<tk2dTextMesh>();
            mesh.text = string.Empty + teleportNumber;
        }
    }
}
