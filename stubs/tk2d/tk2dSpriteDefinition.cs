// Stand-in for the 2D toolkit's sprite definition (global namespace): written from the project's callers.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;

    // World units per texture pixel.
    public Vector2 texelSize = new Vector2(1f, 1f);

    // Index 0 is the centre, index 1 the size of the untrimmed sprite in world units.
    public Vector3[] untrimmedBoundsData = new Vector3[] { Vector3.zero, new Vector3(1f, 1f, 0f) };

    public tk2dSpriteDefinition()
    {
    }

    public tk2dSpriteDefinition(string name)
    {
        this.name = name;
    }
}
