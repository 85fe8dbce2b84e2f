/*
 * Keeps deactivated instances by prefab name so PrefabLoader can reuse them instead of loading
 * and instantiating again. AddObject keeps at most maxCount instances of a name and destroys the
 * rest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{
	public class ObjectPool : Singleton<ObjectPool>
	{
		readonly Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

		public void AddObject(GameObject pooledObject, string prefabName, int maxCount)
		{
			if (pooledObject == null)
			{
				return;
			}
			Stack<GameObject> objects;
			if (!_pool.TryGetValue(prefabName, out objects))
			{
				objects = new Stack<GameObject>();
				_pool[prefabName] = objects;
			}
			if (objects.Count >= maxCount)
			{
				Destroy(pooledObject);
				return;
			}
			pooledObject.SetActive(false);
			pooledObject.transform.SetParent(transform, false);
			objects.Push(pooledObject);
		}

		/// <summary>
		/// A pooled instance of the prefab, or null when there is none.
		/// </summary>
		public GameObject TakeObject(string prefabName)
		{
			Stack<GameObject> objects;
			while (_pool.TryGetValue(prefabName, out objects) && objects.Count > 0)
			{
				GameObject pooledObject = objects.Pop();
				if (pooledObject != null)
				{
					return pooledObject;
				}
			}
			return null;
		}
	}
}
