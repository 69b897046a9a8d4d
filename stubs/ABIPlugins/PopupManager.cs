// Stand-in for the maker's plug-in kit ABIPlugins: PopupManager, the stack of shown popups (the back button hides the top one).
using System.Collections.Generic;
using System.Linq;

namespace ABIPlugins
{
    public class PopupManager : Singleton<PopupManager>
    {
        public Stack<BasePopup> popupStacks = new Stack<BasePopup>();

        internal void Push(BasePopup popup)
        {
            Remove(popup);
            popupStacks.Push(popup);
        }

        internal void Remove(BasePopup popup)
        {
            if (!popupStacks.Contains(popup)) return;
            var rest = popupStacks.Where(p => p != popup).Reverse().ToList();
            popupStacks.Clear();
            foreach (BasePopup p in rest) popupStacks.Push(p);
        }

        public bool SequenceHidePopup()
        {
            if (popupStacks.Count == 0) return false;
            popupStacks.Pop().Hide();
            return true;
        }
    }
}
