// Stand-in for the 2D toolkit's sprite base class (global namespace): written from the project's callers.
using UnityEngine;

/// <summary>
/// Holds the sprite's collection, sprite id, colour, scale and flips; nothing is drawn.
/// </summary>
public abstract class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField]
    private tk2dSpriteCollectionData collection;
    [SerializeField]
    private int _spriteId;
    [SerializeField]
    private Color _color = Color.white;
    [SerializeField]
    private Vector3 _scale = Vector3.one;
    [SerializeField]
    private bool _flipX;
    [SerializeField]
    private bool _flipY;

    public tk2dSpriteCollectionData Collection
    {
        get
        {
            if (collection == null)
            {
                collection = tk2dSpriteCollectionData.Shared;
            }
            return collection;
        }
        set { collection = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get
        {
            var data = Collection;
            if (!data.IsValidSpriteId(_spriteId))
            {
                return null;
            }
            return data.spriteDefinitions[_spriteId];
        }
    }

    /// <summary>
    /// The name of the sprite shown, or null when none is set.
    /// </summary>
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

    public bool FlipX
    {
        get { return _flipX; }
        set { _flipX = value; }
    }

    public bool FlipY
    {
        get { return _flipY; }
        set { _flipY = value; }
    }

    public void SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
    }

    public bool SetSprite(string spriteName)
    {
        // Since the stub collection adds any name it does not know, only a null or empty name
        // returns false here; in the 2D toolkit an unknown name also gives false.
        var id = Collection.GetSpriteIdByName(spriteName, -1);
        if (id < 0)
        {
            return false;
        }
        _spriteId = id;
        return true;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        Collection = newCollection;
        _spriteId = newSpriteId;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        Collection = newCollection;
        return SetSprite(spriteName);
    }

    public virtual void Build()
    {
    }

    public void ForceBuild()
    {
        Build();
    }
}
