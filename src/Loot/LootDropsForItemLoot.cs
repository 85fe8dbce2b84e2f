/*
 * The drops picked for each item loot, kept by item loot id.
 */
using System.Collections.Generic;

namespace Belsavel.Loot
{
    public class LootDropsForItemLoot
    {
        private Dictionary<int, List<ILootDrop>> _lootDrops = new Dictionary<int, List<ILootDrop>>();

        public void AddLootDropRewardList(List<ILootDrop> lootDrops, int itemLootId)
        {
            // Replaces any list already stored for the same id, keeping the caller's list object
            // itself.
            _lootDrops[itemLootId] = lootDrops;
        }

        public List<ILootDrop> LootDrop(int itemLootId)
        {
            // Throws KeyNotFoundException for an id that was never added.
            return _lootDrops[itemLootId];
        }

        public IEnumerator<int> GetItemLootIdEnumerator()
        {
            // Adding an entry while this enumerator is in use makes it throw.
            return _lootDrops.Keys.GetEnumerator();
        }
    }
}
