// Stand-in for TordeFen, the maker's plug-in kit under another name: it hands on to ABIPlugins, so
// TordeFen.SingletonPopup<X>.Instance, TordeFen.Singleton<X>.Instance and TordeFen.PopupManager.Instance are the ABIPlugins ones.
namespace TordeFen
{
    public class Singleton<T> : ABIPlugins.Singleton<T> where T : UnityEngine.MonoBehaviour { }

    public class SingletonPopup<T> : ABIPlugins.SingletonPopup<T> where T : UnityEngine.MonoBehaviour { }

    public class CrossAdsManager : ABIPlugins.CrossAdsManager { }

    public class PopupManager : ABIPlugins.PopupManager
    {
        public static new ABIPlugins.PopupManager Instance { get { return ABIPlugins.PopupManager.Instance; } }
    }
}
