// Stand-in for the Facebook SDK's answers arriving from its native side: a hidden object that hands each result to its
// callback on the next frame, as the SDK's results come after the call returns.
using System;
using System.Collections;
using UnityEngine;

namespace Facebook.Unity
{
    internal sealed class FacebookCallbacks : MonoBehaviour
    {
        static FacebookCallbacks instance;

        internal static void Later(Action action)
        {
            if (instance == null)
            {
                var go = new GameObject("FacebookCallbacks");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FacebookCallbacks>();
            }
            instance.StartCoroutine(NextFrame(action));
        }

        static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
