/*
 * Lazily finds a scene instance of T or creates one on a persistent GameObject named "[TypeName]",
 * caching it per T; a destroyed instance compares equal to null and is looked up again.
 */
using UnityEngine;

public class TSingleton<T> : MonoBehaviour
	where T : MonoBehaviour
{
	#region Singleton
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				
				if (_instance == null)
				{
					 var o = new GameObject();
					o.name = "[" + typeof(T).Name + "]";
					DontDestroyOnLoad(o);
					_instance = o.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	
	
	private static T _instance;
	#endregion Singleton

  
}
