// Stand-in for DOTween's DG.Tweening.TweenExtensions: controlling and querying a tween.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete();
            if (t.active) t.Kill();
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }

        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.isPlaying; }
    }
}
