/*
 * Gives typed access to category slots held in a game context dictionary whose values are plain
 * objects; every read casts a value to T, so stored values must implement it.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using System.Collections;

namespace Belsavel.Market
{
    public abstract class BaseCategorySlotList<T,S> : 
        GameContextModel<CategorySlotDictionaryMessage, S>
    where T : ICategorySlotMessage
        where S : UnityEngine.MonoBehaviour
    {
        protected BaseCategorySlotList() { }

        /// <summary>
        /// Expects the key to exist; LoadByIndex is the lookup that tolerates a missing key.
        /// </summary>
        public T this[int categorySlotId]
        {
            get
            {
                return (T)Data.data[categorySlotId];
            }
        }
        
        public bool ContainsKey(int categorySlotId)
        {
            return Data.data.ContainsKey(categorySlotId);
        }

        /// <summary>
        /// Looks up by key like the indexer, not by position, and returns default(T) when absent.
        /// </summary>
        public T LoadByIndex(int categorySlotId)
        {
            if (!Data.data.ContainsKey(categorySlotId))
            {
                return default(T);
            }
            return this[categorySlotId];
        }
        
        /// <summary>
        /// Appends to the given list without clearing it.
        /// </summary>
        public void CopyCategorySlotsToList(List<T> list)
        {
            var enumerator = Data.data.GetEnumerator();
            while(enumerator.MoveNext())
            {
                var item = enumerator.Current;
                list.Add((T)item.Value);
            }
        }

        public ICollection CategorySlots
        {
            get { return this.Data.data.Values; }
        }
    }
}
