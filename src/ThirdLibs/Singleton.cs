/*
 * Lazily resolves the single T: the cached instance, else one found in the scene, else a new
 * persistent GameObject carrying T. Awake overwrites the cache with whichever instance wakes last.
 */
using UnityEngine;
using Localization;

namespace Localization {
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		
		protected static T _instance;
		
		public static T Instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType<T>();
					if (_instance == null) {
						var singletonObject = new GameObject();
						DontDestroyOnLoad(singletonObject);
						_instance = singletonObject.AddComponent<T>();
					}
				}
				return _instance;
			}
		}
		
		protected virtual void Awake(){
			_instance = this as T;
		}
	}
}
