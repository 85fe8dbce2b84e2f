/*
 * Puts an instance of a prefab under a parent object: a pooled instance when ObjectPool has one,
 * otherwise the prefab is loaded through AssetManager by its asset key and instantiated. The
 * callback gets the instance once it is in place; nothing is placed when the load fails or the
 * parent is destroyed before it finishes.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	public static class PrefabLoader
	{
		public static void InstantiateOnObject(GameObject parent, string prefabName, Action<GameObject> onLoaded)
		{
			GameObject pooledObject = Singleton<ObjectPool>.Instance.TakeObject(prefabName);
			if (pooledObject != null)
			{
				PlaceOnObject(parent, pooledObject, onLoaded);
				return;
			}
			CoroutineHelper.StartCoroutine(LoadAndInstantiate(parent, prefabName, onLoaded));
		}

		static IEnumerator LoadAndInstantiate(GameObject parent, string prefabName, Action<GameObject> onLoaded)
		{
			AssetLoadRequest request = AssetManager.Instance.LoadAsset(prefabName);
			yield return request;
			GameObject prefab = request.Asset<GameObject>();
			if (prefab == null)
			{
				Debug.LogWarningFormat("PrefabLoader: {0} could not be loaded: {1}", prefabName, request.Error);
				yield break;
			}
			if (parent != null)
			{
				PlaceOnObject(parent, UnityEngine.Object.Instantiate(prefab), onLoaded);
			}
		}

		static void PlaceOnObject(GameObject parent, GameObject instance, Action<GameObject> onLoaded)
		{
			instance.transform.SetParent(parent.transform, false);
			instance.SetActive(true);
			onLoaded(instance);
		}
	}
}
