/*
 * A component of which one instance lives. Instance returns the live one, found in the scene or
 * created on a new GameObject (kept across scene loads) when there is none; a destroyed instance
 * is forgotten, so the next call creates a fresh one.
 */
using UnityEngine;

namespace Belsavel.Core
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						GameObject singletonObject = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(singletonObject);
						_instance = singletonObject.AddComponent<T>();
					}
				}
				return _instance;
			}
		}

		public static bool IsInstantiated()
		{
			return _instance != null || FindObjectOfType<T>() != null;
		}

		protected virtual void OnDestroy()
		{
			if (_instance == this)
			{
				_instance = null;
			}
		}
	}
}
