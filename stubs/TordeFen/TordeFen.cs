// Stand-in for TordeFen, the maker's plug-in kit under another name: it hands on to ABIPlugins, so
// TordeFen.SingletonPopup<X>.Instance and TordeFen.Singleton<X>.Instance are the ABIPlugins ones.
namespace TordeFen
{
    public class Singleton<T> : ABIPlugins.Singleton<T> where T : UnityEngine.MonoBehaviour { }

    public class SingletonPopup<T> : ABIPlugins.SingletonPopup<T> where T : UnityEngine.MonoBehaviour { }

    public class CrossAdsManager : ABIPlugins.CrossAdsManager { }
}
