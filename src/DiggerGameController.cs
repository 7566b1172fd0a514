using Gamelogic.Grids;
using UnityEngine;

/// <summary>
/// The digger board on the DiggerBoardView: a part (Prefabs.hexGridPart) on each point of a
/// flat-hex board, each tagged with its point. How the digging goes on is not in this code.
/// </summary>
public class DiggerGameController : MonoBehaviour
{
    public int width = 5;
    public int height = 5;
    public Vector2 cellDimensions = new Vector2(100, 87);

    /// <summary>
    /// Lays the board out again, in place of the board of an earlier open.
    /// </summary>
    public void Build()
    {
        foreach (var old in GetComponentsInChildren<DiggerPartController>())
        {
            Destroy(old.gameObject);
        }
        var map = new FlatHexMap(cellDimensions);
        for (var x = 0; x < width; x++)
        {
            for (var y = 0; y < height; y++)
            {
                var part = Instantiate(Prefabs.Instance.hexGridPart, transform);
                var point = new FlatHexPoint(x, y);
                part.localPosition = map[point];
                part.GetComponent<DiggerPartController>().point = point;
            }
        }
    }
}
