/*
 * Every configured loot drop, found by id, kept up to date from the game context.
 */
using System.Collections.Generic;

namespace Belsavel.Loot
{
    public interface ILootDropList
    {
        ILootDrop LoadByLootDropId(int lootDropId);
        void HandleGameContextUpdated(Dictionary<string, object> updatedKeys);
    }
}
