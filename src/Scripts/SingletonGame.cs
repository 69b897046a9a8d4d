/*
 * Lazy Instance accessor: it reuses the cached component, or else finds one, or else creates a new
 * GameObject carrying T. When several exist it returns the first found without creating anything;
 * the cache is refreshed only when it is null.
 */
using UnityEngine;

public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                // With more than one match the result of FindObjectOfType is already non-null, so
                // this early return only skips the creation check.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    return _instance;
                }
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject();
                    _instance = gameObject.AddComponent<T>();
                    gameObject.name = "(singleton)" + typeof(T);
                }
            }
            return _instance;
        }
    }
}
