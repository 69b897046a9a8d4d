// Stand-in for DOTween's delegates DG.Tweening.TweenCallback and DG.Tweening.Core.DOGetter/DOSetter.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
