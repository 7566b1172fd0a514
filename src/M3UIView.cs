/*
 * Holds static members that wrapped item lists name inside path expressions, as EnemyWrappedItems
 * does with Enemies. It also holds plain data classes that pair captions and values with actions
 * for UI rows and buttons.
 */
using System;
using System.Collections.Generic;
using Gamelogic.Extensions;
using JetBrains.Annotations;

public class M3UIView
{
    public static object PlusW;
    public static object MinusW;
    public static object PlusH;
    public static object MinusH;
    public static object Items;
    public static object TopItems;
    public static object RightItems;
    public static object UpItems;
    public static object BoardItems;
    public static object Mechanics;

    public static object IsSaveVisible;
    public static object Save;
    public static object Restart;
    public static object Exit;
    public static object ToggleSound;
    public static object ToggleEast;
    public static object SoundText;
    public static object Targets;
    public static object Enemies;
}

/// <summary>
/// UsedImplicitly tells JetBrains code analysis that these members are read without visible
/// references, so they are not reported as unused.
/// </summary>
[UsedImplicitly]
public class M3UIViewItem
{
    [UsedImplicitly] 
    public string Title;
    [UsedImplicitly]
    public Action OnPlus;
    [UsedImplicitly]
    public Action OnMinus;
}
[UsedImplicitly]
public class M3UIButtonViewItem
{
    [UsedImplicitly]
    public string Title;
    [UsedImplicitly]
    public Action OnClick;
}

[UsedImplicitly]
public class M3UIMechanicViewItem
{
    public string Title;
    public string Sprite;
    public List<M3UIValueItem> Items;
    public Action Remove;
}

public class M3UIValueItem
{
    public string Title;
    public int Value;
    public Action OnLess;
    public Action OnMore;
}

/// <summary>
/// Follows the same pattern as M3UIView, exposing IsVisible, Close and Open as static members for
/// path references.
/// </summary>
public class PuzzleDialog
{
    public static object IsVisible;
    public static object Close;
    public static object Open;
}
