/*
 * Names the map layers, with Any first, followed by Bg, Top, HintOverlay and Fin.
 */
namespace Assets.Scripts.Grid {
    public enum MapLayer {
        Any, Bg, Top, HintOverlay, Fin
    }
}
