/*
 * Hands out the drop list: the scene's LootDropList, or a NullLootDropList when the scene has none.
 */
using Belsavel.Core;

namespace Belsavel.Loot
{
    public static class LootDropListFactory
    {
        static readonly NullLootDropList _nullLootDropList = new NullLootDropList();

        public static ILootDropList GetLootDropList()
        {
            if (Singleton<LootDropList>.IsInstantiated())
            {
                return Singleton<LootDropList>.Instance;
            }
            return _nullLootDropList;
        }
    }
}
