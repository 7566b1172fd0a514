// Stand-in for the 2D toolkit's UI item (global namespace): written from the project's callers.
using System;
using UnityEngine;

/// <summary>
/// A pressable UI item. Nothing is hit-tested: the host or a test presses it with the Simulate
/// methods, which raise the same events a finger would.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    [field: NonSerialized]
    public event Action OnDown;
    [field: NonSerialized]
    public event Action OnRelease;
    [field: NonSerialized]
    public event Action OnClick;
    [field: NonSerialized]
    public event Action OnHoverOver;
    [field: NonSerialized]
    public event Action OnHoverOut;

    /// <summary>
    /// The finger touches the item: raises OnDown.
    /// </summary>
    public void SimulateDown()
    {
        if (OnDown != null)
        {
            OnDown();
        }
    }

    /// <summary>
    /// The finger leaves the item: raises OnRelease.
    /// </summary>
    public void SimulateRelease()
    {
        if (OnRelease != null)
        {
            OnRelease();
        }
    }

    /// <summary>
    /// A tap: raises OnDown, OnRelease, then OnClick.
    /// </summary>
    public void SimulateClick()
    {
        SimulateDown();
        SimulateRelease();
        if (OnClick != null)
        {
            OnClick();
        }
    }
}
