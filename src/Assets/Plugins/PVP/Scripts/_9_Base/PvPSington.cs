/*
 * Lazy singleton accessor for Photon behaviours. The first Instance read looks for an existing T
 * in the loaded scenes, and if there is none it creates a persistent GameObject named [TypeName]
 * holding a new T. Later reads return the cached reference until it compares as null.
 */
using UnityEngine;

public class PvPSington<T> : Photon.PunBehaviour where T : Photon.PunBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject();
                    gameObject.name = "[" + typeof(T).Name + "]";
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
