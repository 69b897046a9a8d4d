// Stand-in for Uni Bullet Hell's UbhSingletonMonoBehavior<T>: one live instance, found in the scene or created on first ask.
using UnityEngine;

public class UbhSingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance == null) instance = this as T;
        else if (instance != this) Destroy(this);
    }
}
