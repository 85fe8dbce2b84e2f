/*
 * Stands in as an ILootDropList with no drops: LoadByLootDropId and both enumerators return null,
 * and game context updates are ignored. Callers get null rather than an empty sequence and must
 * check for it.
 */
using System.Collections;
using System.Collections.Generic;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Loot
{
    public class NullLootDropList : ILootDropList, IEnumerable<ILootDrop>
    {
        public NullLootDropList() { }

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertListNotSet();
            return null;
        }

        public ILootDrop LoadByLootDropId(int lootDropId)
        {
            AssertListNotSet();
            return null;
        }

        public void HandleGameContextUpdated(Dictionary<string, object> updatedKeys){ }

        public IEnumerator<ILootDrop> GetEnumerator()
        {
            AssertListNotSet();
            return null;
        }

        #region private variables
        private void AssertListNotSet()
        {
        }
        #endregion
    }
}
