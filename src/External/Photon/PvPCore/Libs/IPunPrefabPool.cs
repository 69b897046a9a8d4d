using UnityEngine;


/// <summary>
/// Defines methods PUN uses to "Instantiate" and "Destroy" GameObjects your way.
/// </summary>
public interface IPunPrefabPool
{
    /// <summary>
    /// Implement to provide instances you prepare by your own.
    /// </summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    /// <summary>
    /// Cleanup/pooling for destroyed instances. This method hands you the GameObject being destroyed.
    /// </summary>
    void Destroy(GameObject gameObject);
}
