/*
 * Runs the given enumerator as a coroutine on the owner. Each value it yields is stored in result,
 * so callers can read the latest one.
 */
using System.Collections;
using UnityEngine ;
public class CoroutineWithData
{
	public UnityEngine.Coroutine coroutine { get; private set; }
	public object result;
	private IEnumerator target;
	public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
	{
		this.target = target;
		this.coroutine = owner.StartCoroutine(Run());
	}
	
	private IEnumerator Run ()
	{
		while(target.MoveNext())
		{
			result = target.Current;
			yield return result;
		}
	}
}
