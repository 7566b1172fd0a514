// Stand-in for the tween library's enums and delegates (DG.Tweening): written from the project's callers.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InCirc,
        OutCirc,
        OutBack,
        InExpo,
        OutExpo,
        InElastic,
        OutElastic,
        InFlash,
        OutFlash
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }
}
