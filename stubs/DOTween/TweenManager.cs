// Stand-in for DOTween's hidden [DOTween] object and its tween manager: advances every live tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenManager : MonoBehaviour
    {
        static TweenManager instance;
        readonly List<Tween> tweens = new List<Tween>();

        static TweenManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<TweenManager>();
                }
                return instance;
            }
        }

        internal static void Add(Tween t) { Instance.tweens.Add(t); }

        internal static void Remove(Tween t)
        {
            if (instance != null) instance.tweens.Remove(t);
        }

        internal static List<Tween> Live()
        {
            var list = new List<Tween>();
            if (instance == null) return list;
            foreach (Tween t in instance.tweens)
                if (t.active) list.Add(t);
            return list;
        }

        void Update()
        {
            // Every tween gets Unity's scaled deltaTime; DOTween also applies its global timeScale
            // and a tween's chosen update loop or unscaled time, none of which this stub does.
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed)
                {
                    t.Kill();
                    continue;
                }
                t.Advance(dt);
            }
            tweens.RemoveAll(t => !t.active);
        }

        void OnDestroy()
        {
            foreach (Tween t in tweens) t.Kill();
            tweens.Clear();
            if (instance == this) instance = null;
        }
    }
}
