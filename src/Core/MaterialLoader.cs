/*
 * Loads a material through AssetManager by its asset key and puts it on the object's renderer;
 * the callback gets the material. Nothing happens when the load fails or the object is destroyed
 * before it finishes.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	public static class MaterialLoader
	{
		public static void LoadMaterialOnObject(GameObject target, string materialName, Action<Material> onLoaded)
		{
			CoroutineHelper.StartCoroutine(LoadMaterial(target, materialName, onLoaded));
		}

		static IEnumerator LoadMaterial(GameObject target, string materialName, Action<Material> onLoaded)
		{
			AssetLoadRequest request = AssetManager.Instance.LoadAsset(materialName);
			yield return request;
			Material material = request.Asset<Material>();
			if (material == null)
			{
				Debug.LogWarningFormat("MaterialLoader: {0} could not be loaded: {1}", materialName, request.Error);
				yield break;
			}
			if (target == null)
			{
				yield break;
			}
			Renderer renderer = target.GetComponent<Renderer>();
			if (renderer != null)
			{
				renderer.material = material;
			}
			onLoaded(material);
		}
	}
}
