// Stand-in for the 2D toolkit's camera and camera anchor (global namespace): written from the project's callers.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static tk2dCamera _instance;

    public int nativeResolutionWidth = 1024;
    public int nativeResolutionHeight = 768;

    /// <summary>
    /// The one in the scene, found on first use.
    /// </summary>
    public static tk2dCamera Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<tk2dCamera>();
            }
            return _instance;
        }
    }
}

public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField]
    private Camera _anchorCamera;

    public Camera AnchorCamera
    {
        get { return _anchorCamera; }
        set { _anchorCamera = value; }
    }
}
