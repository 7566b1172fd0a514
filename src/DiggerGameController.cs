using UnityEngine;

/// <summary>
/// The digger board on the DiggerBoardView. Its rules are not in this code: the board is the
/// digger's own issue, and Build lays out nothing yet.
/// </summary>
public class DiggerGameController : MonoBehaviour
{
    public void Build()
    {
    }
}
