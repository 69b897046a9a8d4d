// Stand-in for the maker's plug-in kit ABIPlugins: the popup base that PopupManager keeps on its stack.
using UnityEngine;

namespace ABIPlugins
{
    public abstract class BasePopup : MonoBehaviour
    {
        public virtual void Hide() { }
    }
}
