// Stand-in for the 2D toolkit's UI widgets (global namespace): written from the project's callers.
using System;
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
    public Vector2 size = new Vector2(1f, 1f);

    /// <summary>
    /// Empty in this stub; the 2D toolkit's mask rebuilds its mesh here for the current size.
    /// </summary>
    public void Build()
    {
    }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField]
    private float _value;

    [field: NonSerialized]
    public event Action<tk2dUIScrollbar> OnScroll;

    /// <summary>
    /// Between 0 and 1; a change raises OnScroll.
    /// </summary>
    public float Value
    {
        get { return _value; }
        set
        {
            var clamped = Mathf.Clamp01(value);
            if (clamped == _value)
            {
                return;
            }
            _value = clamped;
            if (OnScroll != null)
            {
                OnScroll(this);
            }
        }
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    [SerializeField]
    private float _value;

    public tk2dClippedSprite clippedSpriteBar;

    /// <summary>
    /// Between 0 and 1.
    /// </summary>
    public float Value
    {
        get { return _value; }
        // Only stores the clamped value; the 2D toolkit's progress bar also updates the bar
        // sprites, such as the clip rect of clippedSpriteBar.
        set { _value = Mathf.Clamp01(value); }
    }
}

public class tk2dUILayout : MonoBehaviour
{
    // Local corners of the layout.
    public Vector3 bMin = new Vector3(0f, -1f, 0f);
    public Vector3 bMax = new Vector3(1f, 0f, 0f);

    public Vector3 GetMinBounds()
    {
        return Origin() + bMin;
    }

    public Vector3 GetMaxBounds()
    {
        return Origin() + bMax;
    }

    private Vector3 Origin()
    {
        var tr = transform;
        return ReferenceEquals(tr, null) ? Vector3.zero : tr.position;
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    [SerializeField]
    private float _contentLength;

    public float ContentLength
    {
        get { return _contentLength; }
        set { _contentLength = value; }
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    [SerializeField]
    private string _text = string.Empty;

    public string Text
    {
        get { return _text; }
        set { _text = value ?? string.Empty; }
    }
}

public class tk2dUIDragItem : MonoBehaviour
{
}

public class tk2dUIAudioManager : MonoBehaviour
{
    private static tk2dUIAudioManager _instance;

    /// <summary>
    /// The one in the scene, found on first use.
    /// </summary>
    public static tk2dUIAudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<tk2dUIAudioManager>();
            }
            return _instance;
        }
    }
}
