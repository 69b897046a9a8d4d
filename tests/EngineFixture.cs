using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine (no objects, clock at zero) and a new player (no PlayerPrefs).
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
        }

        public virtual void Dispose() { EngineLoop.Reset(); }

        protected static T Attach<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        protected static void Frames(int count) { EngineLoop.Run(count); }
    }
}
