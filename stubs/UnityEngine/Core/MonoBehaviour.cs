// Stand-in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke; its messages are called by EngineLoop through reflection.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, there are no string or IEnumerator overloads of StartCoroutine or
    /// StopCoroutine, and no IsInvoking.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new System.NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartRoutine(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine) { EngineLoop.StopRoutines(this, c => c == routine); }
        public void StopAllCoroutines() { EngineLoop.StopRoutines(this, c => true); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }
    }
}
