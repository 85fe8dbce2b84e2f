/*
 * Gives typed access to the craft dictionary, keyed by craft id. The indexer casts the stored
 * object to T with no key check, and LoadById returns default(T) for a missing id.
 * GetCraftsWithResult scans every craft for a product with the given item id.
 */
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Crafting
{
	public abstract class BaseCraftList<T, S> : GameContextModel<CraftDictionaryMessage, S>
		where T : ICraftMessage
		where S : MonoBehaviour
	{
		public T this[int craftId]
		{
			get { return (T)Data.data[craftId]; }
		}

		public bool ContainsKey(int craftId)
		{
			return Data.data.ContainsKey(craftId);
		}

		public T LoadById(int craftId)
		{
			if (!Data.data.ContainsKey(craftId)) { return default(T); }
			return this[craftId];
		}

		public List<T> GetCraftsWithResult(int itemId)
		{
			var result = new List<T>();
			foreach (var value in Data.data.Values)
			{
				var craft = (T)value;
				if (craft.BaseCraft.product != null && craft.BaseCraft.product.itemId == itemId)
				{
					result.Add(craft);
				}
			}
			return result;
		}

		public ICollection Crafts
		{
			get { return Data.data.Values; }
		}
	}
}
