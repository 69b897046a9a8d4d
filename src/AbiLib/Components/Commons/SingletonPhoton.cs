/*
 * Lazy Instance accessor for Photon components of type T, checking only for null: it reuses the
 * first found instance and never tests activity or duplicates. It creates a new GameObject with T
 * when none exists.
 */
using UnityEngine;

public class SingletonPhoton<T> : Photon.MonoBehaviour where T : Photon.MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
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
