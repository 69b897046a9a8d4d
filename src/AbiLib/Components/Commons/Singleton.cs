/*
 * Generic lazy accessor that finds, or else creates, the one component of type T that subclasses
 * reach through Instance. Each read checks the cached value and searches again when it is null or
 * its GameObject is inactive. With several candidates it prefers the first active one, and when
 * none exists it makes a new GameObject carrying a fresh T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Because UnityEngine.Object overloads ==, a destroyed instance also compares equal to
            // null here and triggers a new search.
            if (_instance == null || !_instance.gameObject.activeInHierarchy)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                // With more than one match, the loop returns the first active candidate; if none
                // is active, the value from FindObjectOfType above stays.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    Object[] gos = FindObjectsOfType(typeof(T));
                    for (int i = 0; i < gos.Length; i++)
                    {
                        T candidate = (T)gos[i];
                        if (candidate.gameObject.activeInHierarchy)
                        {
                            _instance = candidate;
                            return _instance;
                        }
                    }
                }
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject();
                    // AddComponent runs the new component's Awake at once, so T's Awake may run
                    // while Instance is still being read.
                    _instance = gameObject.AddComponent<T>();
                    gameObject.name = "(singleton)" + typeof(T);
                }
            }
            return _instance;
        }
    }
}
