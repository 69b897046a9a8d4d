// Stand-in for DOTween's enums DG.Tweening.Ease, LoopType, RotateMode, PathType and PathMode.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2,
        OutSine = 3,
        InOutSine = 4,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7,
        InCubic = 8,
        OutCubic = 9,
        InOutCubic = 10,
        InQuart = 11,
        OutQuart = 12,
        InOutQuart = 13,
        InQuint = 14,
        OutQuint = 15,
        InOutQuint = 16,
        InExpo = 17,
        OutExpo = 18,
        InOutExpo = 19,
        InCirc = 20,
        OutCirc = 21,
        InOutCirc = 22,
        InElastic = 23,
        OutElastic = 24,
        InOutElastic = 25,
        InBack = 26,
        OutBack = 27,
        InOutBack = 28,
        InBounce = 29,
        OutBounce = 30,
        InOutBounce = 31,
        Flash = 32,
        InFlash = 33,
        OutFlash = 34,
        InOutFlash = 35
    }

    /// <summary>
    /// Lacks DOTween's Incremental loop type.
    /// </summary>
    public enum LoopType { Restart = 0, Yoyo = 1 }

    public enum RotateMode { Fast = 0, FastBeyond360 = 1, WorldAxisAdd = 2, LocalAxisAdd = 3 }

    public enum PathType { Linear = 0, CatmullRom = 1 }

    /// <summary>
    /// Lacks DOTween's TopDown2D and Sidescroller2D modes.
    /// </summary>
    public enum PathMode { Ignore = 0, Full3D = 1 }
}
