/*
 * Gives the screen as a rect centred on the origin, in tk2d native resolution units; for example,
 * 1024×768 yields x=-512, y=-384.
 */
using UnityEngine;

namespace Assets.Scripts.Grid
{
    public static class GridUtils
    {
        public static Rect ScreenRect
        {
            get
            {
                return new Rect(-tk2dCamera.Instance.nativeResolutionWidth / 2f, -tk2dCamera.Instance.nativeResolutionHeight / 2f, tk2dCamera.Instance.nativeResolutionWidth, tk2dCamera.Instance.nativeResolutionHeight);
            }
        }
    }
}
