// Stand-in for the 2D toolkit's sprite collection (global namespace): written from the project's callers.
using System;
using UnityEngine;

/// <summary>
/// A table of sprite names. The table is open: a name it does not know yet is added, so setting
/// any sprite name by name always works.
/// </summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
    private static tk2dSpriteCollectionData _shared;

    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    public tk2dSpriteCollectionData()
    {
    }

    public tk2dSpriteCollectionData(string name, params string[] spriteNames)
    {
        this.name = name;
        foreach (var spriteName in spriteNames)
        {
            GetSpriteIdByName(spriteName);
        }
    }

    /// <summary>
    /// The collection a sprite uses while nothing assigned one.
    /// </summary>
    public static tk2dSpriteCollectionData Shared
    {
        get
        {
            if (_shared == null)
            {
                _shared = new tk2dSpriteCollectionData("Shared");
            }
            return _shared;
        }
    }

    public int Count
    {
        get { return spriteDefinitions.Length; }
    }

    public bool IsValidSpriteId(int id)
    {
        return id >= 0 && id < spriteDefinitions.Length;
    }

    public int GetSpriteIdByName(string name)
    {
        return GetSpriteIdByName(name, 0);
    }

    /// <summary>
    /// The id of the named sprite; an unknown name is added. A null or empty name gives
    /// defaultValue.
    /// </summary>
    public int GetSpriteIdByName(string name, int defaultValue)
    {
        if (string.IsNullOrEmpty(name))
        {
            return defaultValue;
        }
        for (var i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
            {
                return i;
            }
        }
        var id = spriteDefinitions.Length;
        Array.Resize(ref spriteDefinitions, id + 1);
        spriteDefinitions[id] = new tk2dSpriteDefinition(name);
        return id;
    }

    public tk2dSpriteDefinition GetSpriteDefinition(string name)
    {
        return spriteDefinitions[GetSpriteIdByName(name)];
    }
}
