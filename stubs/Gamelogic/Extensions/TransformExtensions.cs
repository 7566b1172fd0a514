// Stand-in for the extensions library's Transform extensions (Gamelogic.Extensions): written from the project's callers.
// They sit in the global namespace: some callers use them without importing
// Gamelogic.Extensions, and a second copy there would make every call ambiguous.
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    public static void ResetLocalPosition(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
    }

    public static void ResetScale(this Transform transform)
    {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Sets the world rotation to none.
    /// </summary>
    public static void ResetRotation(this Transform transform)
    {
        transform.rotation = Quaternion.identity;
    }

    public static void SetLocalX(this Transform transform, float x)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(x, p.y, p.z);
    }

    public static void SetLocalY(this Transform transform, float y)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, y, p.z);
    }

    public static void SetLocalZ(this Transform transform, float z)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, z);
    }

    public static void SetLocalXYZ(this Transform transform, float x, float y, float z)
    {
        transform.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// Sets the local scale in x and y and keeps its z.
    /// </summary>
    public static void SetScaleXY(this Transform transform, float x, float y)
    {
        var s = transform.localScale;
        transform.localScale = new Vector3(x, y, s.z);
    }

    public static void SetScaleXYZ(this Transform transform, float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// Sets the z angle (degrees) of the world rotation and keeps the x and y angles.
    /// </summary>
    public static void SetRotationZ(this Transform transform, float angle)
    {
        var e = transform.eulerAngles;
        transform.eulerAngles = new Vector3(e.x, e.y, angle);
    }

    /// <summary>
    /// Sets the z angle (degrees) of the local rotation and keeps the x and y angles.
    /// </summary>
    public static void SetLocalRotationZ(this Transform transform, float angle)
    {
        var e = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(e.x, e.y, angle);
    }

    /// <summary>
    /// Destroys the game objects of all the children (at the end of the frame, like Destroy).
    /// </summary>
    public static void DestroyChildren(this Transform transform)
    {
        var children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            children.Add(transform.GetChild(i));
        }

        foreach (var child in children)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
