// Stand-in for the 2D toolkit's sprites (global namespace): written from the project's callers.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField]
    private Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

    public Rect ClipRect
    {
        get { return _clipRect; }
        set { _clipRect = value; }
    }
}
