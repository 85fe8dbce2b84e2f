/*
 * An item loot id with the loot entry key it rolls.
 */
namespace Belsavel.Loot
{
    public class ItemLootEntry
    {
        public int itemLootId;
        public string lootEntryKey;
    }
}
