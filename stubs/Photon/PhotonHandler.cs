// Stand-in for PUN classic's PhotonHandler ("PhotonMono"): a hidden object whose Update delivers queued network results and calls PUN's messages by name on every MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

internal sealed class PhotonHandler : UnityEngine.MonoBehaviour
{
    static PhotonHandler instance;
    static readonly List<Action> queue = new List<Action>();
    static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

    internal static void Enqueue(Action action)
    {
        queue.Add(action);
        if (instance != null) return;
        var go = new GameObject("PhotonMono");
        go.hideFlags = HideFlags.HideInHierarchy;
        UnityEngine.Object.DontDestroyOnLoad(go);
        instance = go.AddComponent<PhotonHandler>();
    }

    internal static void ClearQueue() { queue.Clear(); }

    /// <summary>
    /// Where PUN's handler exchanges traffic with the server each frame, this one adds matchmade
    /// players and then runs the actions queued so far; actions queued while these run wait for the
    /// next frame.
    /// </summary>
    void Update()
    {
        PhotonNetwork.PlaceWaitingPlayers();
        Action[] due = queue.ToArray();
        queue.Clear();
        foreach (Action action in due)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            queue.Clear();
        }
    }

    internal static void SendMonoMessage(string methodName, params object[] args)
    {
        foreach (UnityEngine.MonoBehaviour target in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
        {
            if (target == null || target is PhotonHandler) continue;
            foreach (MethodInfo method in Methods(target.GetType(), methodName))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] callArgs;
                if (parameters.Length == 0) callArgs = null;
                else if (Fits(parameters, args)) callArgs = args;
                else continue;
                try
                {
                    if (method.Invoke(target, callArgs) is IEnumerator routine) target.StartCoroutine(routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }
    }

    static bool Fits(ParameterInfo[] parameters, object[] args)
    {
        if (parameters.Length != args.Length) return false;
        for (int i = 0; i < args.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i])) return false;
        }
        return true;
    }

    static MethodInfo[] Methods(Type type, string name)
    {
        string key = type.AssemblyQualifiedName + ":" + name;
        MethodInfo[] found;
        if (methodCache.TryGetValue(key, out found)) return found;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var list = new List<MethodInfo>();
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != name || m.IsGenericMethodDefinition || m.GetBaseDefinition().DeclaringType != m.DeclaringType) continue;
                Type[] signature = m.GetParameters().Select(p => p.ParameterType).ToArray();
                if (list.Any(other => other.GetParameters().Select(p => p.ParameterType).SequenceEqual(signature))) continue;
                list.Add(m);
            }
        }
        found = list.ToArray();
        methodCache[key] = found;
        return found;
    }
}
