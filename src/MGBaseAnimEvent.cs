/*
 * Finds child objects under root by path and caches them so later lookups skip Transform.Find. An
 * empty or null path gives root itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGBaseAnimEvent : MonoBehaviour
{
    public Transform root;
    readonly Dictionary<string, GameObject> objectCache = new Dictionary<string, GameObject>();

    protected virtual void Awake()
    {
        if (root == null)
        {
            root = transform;
        }
    }

    public GameObject GetObject(string path)
    {
        GameObject found;
        // Cached entries whose object was destroyed compare equal to null, so they are looked up
        // again.
        if (objectCache.TryGetValue(path, out found) && found != null)
        {
            return found;
        }
        Transform t = string.IsNullOrEmpty(path) ? root : root.Find(path);
        if (t == null)
        {
            // Missing paths are logged and return null without being cached, so each later call
            // searches again.
            Debug.LogError("MGBaseAnimEvent: no object at path " + path + " under " + root.name);
            return null;
        }
        objectCache[path] = t.gameObject;
        return t.gameObject;
    }
}
