// Stand-in for the maker's plug-in kit ABIPlugins: SingletonPopup<T>, a popup that is found in the scene (or created
// hidden, as its prefab would be) and really shows and hides, calling back when it has. A hidden popup is destroyed, as the
// kit's are, so the next Instance is a fresh one.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ABIPlugins
{
    public class SingletonPopup<T> : BasePopup where T : MonoBehaviour
    {
        static T instance;
        Action onHidden;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = EngineLoop.SceneObjects().SelectMany(g => g.components.OfType<T>()).FirstOrDefault(p => !EngineLoop.Destroying(p.gameObject));
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    go.SetActive(false);
                    instance = go.AddComponent<T>();
                    SceneManager.Placeholders[typeof(T)] = instance;
                    EngineLoop.FillPlaceholder(instance);
                }
                return instance;
            }
        }

        public virtual void Show() { Show(null, true, null); }

        public virtual void Show(Action onShown, bool animate = true, Action onHidden = null)
        {
            this.onHidden = onHidden;
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            PopupManager.Instance.Push(this);
            onShown?.Invoke();
        }

        public override void Hide() { Close(null); }

        public virtual void Hide(Action onHidden) { Close(onHidden); }

        void Close(Action callback)
        {
            Action stored = onHidden;
            onHidden = null;
            PopupManager.Instance.Remove(this);
            gameObject.SetActive(false);
            if (instance == this) instance = null;
            Destroy(gameObject);
            stored?.Invoke();
            callback?.Invoke();
        }
    }
}
