/*
 * The configured loot drops, a game-context model holding a LootDropListMessage under its
 * propertyName; the drops are rebuilt whenever that key is updated.
 */
using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel.Loot
{
    public class LootDropList : GameContextModel<LootDropListMessage, LootDropList>, ILootDropList
    {
        private Dictionary<int, ILootDrop> _lootDropMap = new Dictionary<int, ILootDrop>();

        public ILootDrop LoadByLootDropId(int lootDropId)
        {
            return _lootDropMap.GetValueOrDefault(lootDropId);
        }

        public void HandleGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            if (!updatedKeys.ContainsKey(propertyName))
            {
                return;
            }
            _lootDropMap.Clear();
            if (Data == null || Data.values == null)
            {
                return;
            }
            foreach (BaseLootDropMessage message in Data.values)
            {
                _lootDropMap[message.id] = new BaseLootDrop(message);
            }
        }
    }
}
