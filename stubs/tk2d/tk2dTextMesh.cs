// Stand-in for the 2D toolkit's text mesh (global namespace): written from the project's callers.
using UnityEngine;

/// <summary>
/// Holds the text, colour and scale; nothing is drawn.
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
    // Estimated width of one character, in local units before scale.
    public const float CharacterWidth = 1f;
    public const float LineHeight = 1f;

    [SerializeField]

    private string _text = string.Empty;
    [SerializeField]
    private Color _color = Color.white;
    [SerializeField]
    private Vector3 _scale = Vector3.one;

    public string text
    {
        get { return _text; }
        set { _text = value ?? string.Empty; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public void Commit()
    {
    }

    /// <summary>
    /// One unit per character (times scale) on the longest line, one unit per line high.
    /// </summary>
    public Bounds GetEstimatedMeshBoundsForString(string str)
    {
        var lines = (str ?? string.Empty).Split('\n');
        var longest = 0;
        foreach (var line in lines)
        {
            if (line.Length > longest)
            {
                longest = line.Length;
            }
        }
        var size = new Vector3(longest * CharacterWidth * _scale.x, lines.Length * LineHeight * _scale.y, 0f);
        return new Bounds(Vector3.zero, size);
    }
}
