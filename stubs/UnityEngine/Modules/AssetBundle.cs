// Stand-in for Unity's AssetBundle, AssetBundleManifest, Caching and Hash128: there are no bundle files offline, so loads give
// null and the cache is empty.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong u0, u1;

        public bool Equals(Hash128 other) { return u0 == other.u0 && u1 == other.u1; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return u0.GetHashCode() ^ u1.GetHashCode(); }
        public override string ToString() { return u0.ToString("x16") + u1.ToString("x16"); }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path) { return null; }

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in loaded.ToArray()) b.Unload(unloadAllObjects);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            m_Destroyed = true;
        }

        public T LoadAsset<T>(string name) where T : Object { return null; }
    }

    public class AssetBundleManifest : Object
    {
        AssetBundleManifest() { }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            // Every bundle name gives the same default Hash128 in this stub, whereas Unity returns
            // the hash the manifest records for that bundle.
            return new Hash128();
        }
    }

    public static class Caching
    {
        public static void GetCachedVersions(string assetBundleName, List<Hash128> outCachedVersions) { outCachedVersions.Clear(); }

        public static bool ClearCache() { return true; }
    }
}
