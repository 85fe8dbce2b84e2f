/*
 * Base for singleton lists built from the crafts. Awake subscribes to game-context updates and
 * loads once, later reloads happen only for updates whose keys include "Crafts", and OnDestroy
 * unsubscribes. GetFilteredCraftList returns every craft unless overridden.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Crafting
{
	public abstract class FilteredCraftList<T> : Singleton<T> where T : MonoBehaviour
	{
		protected virtual void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleGameContextUpdated;

			ReloadData();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			GameContextController.OnGameContextUpdated -= HandleGameContextUpdated;
		}

		void HandleGameContextUpdated(Dictionary<string, object> keys)
		{
			if (!keys.ContainsKey("Crafts"))
				return;

			ReloadData();
		}

		protected virtual ICollection GetFilteredCraftList()
		{
			return GameContextModel<CraftDictionaryMessage, CraftList>.Instance.Crafts;
		}

		protected abstract void ReloadData();
	}
}
