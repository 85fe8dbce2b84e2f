/*
 * Wraps a LootEntryMessage: an entry key, the pool keys it rolls and level bounds, checked by a
 * criterion shared by all entries and built once in the static constructor.
 */
using Belsavel.Core;

namespace Belsavel.Loot
{
    public class LootEntry : ILevelRangeInfo
    {
        public static Criteria<LootEntry> isValidCriteria;

        private LootEntryMessage _lootEntryMessage;

        public LootEntry(LootEntryMessage message)
        {
            _lootEntryMessage = message;
        }

        static LootEntry()
        {
            isValidCriteria = new Criteria<LootEntry>();
            isValidCriteria.And(new CriterionUserInLevelRange<LootEntry>());
        }
        
        #region ILootEntry
        public string EntryKey { get { return _lootEntryMessage.entryKey; } }
        /// <summary>
        /// Returns the message's own array; LootManager copies it before sorting so the stored
        /// order is untouched.
        /// </summary>
        public string[] LootPoolKeys { get { return _lootEntryMessage.lootPoolKeys; } }
        #endregion
        
        // level range implementation
        public int MinLevel
        {
            get { return _lootEntryMessage.minLevel; }
        }
        public int MaxLevel
        {
            get { return _lootEntryMessage.maxLevel; }
        }
        // criteria
        public bool IsValid ()
        {
            return isValidCriteria.IsCriterionMet (this);
        }
    }
}
