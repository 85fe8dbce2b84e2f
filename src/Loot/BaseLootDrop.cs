/*
 * Wraps a BaseLootDropMessage as the drop LootPool weighs: it exposes id, weight, roll limit and
 * level bounds, checks validity against a shared level-range criterion, resolves its reward and
 * orders by id.
 */
using System;
using Belsavel.Core;
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    public class BaseLootDrop : IComparable, ILevelRangeInfo, ILootDrop
    {
        /// <summary>
        /// Shared by every drop and built once in the static constructor, so changing it affects
        /// all drops.
        /// </summary>
        public static Criteria<BaseLootDrop> isValidCriteria;

        private BaseLootDropMessage _lootDropMessage;
        private LootDropItemReward _itemReward;

        public BaseLootDrop(BaseLootDropMessage message)
        {
            _lootDropMessage = message;
        }

        static BaseLootDrop()
        {
            isValidCriteria = new Criteria<BaseLootDrop>();
            isValidCriteria.And(new CriterionUserInLevelRange<BaseLootDrop>());
        }
        
        public int LootDropId { get { return _lootDropMessage.id; } }
        public string DropKey { get { return _lootDropMessage.dropKey; } }
        public int MaxRolls { get { return _lootDropMessage.maxRolls; } }
        public int Weight { get { return _lootDropMessage.weight; } }

        /// <summary>
        /// Null means no key reward; LootManager stops following the pool chain at such a drop.
        /// </summary>
        public string LootDropRewardKey
        {
            get 
            {
                if (_lootDropMessage.keyRewardMessage == null)
                {
                    return null;
                }
                return _lootDropMessage.keyRewardMessage.dropKey;
            }
        }

        /// <summary>
        /// Returns null when the message has no item reward, so a drop with only a key reward
        /// grants nothing directly. Each call still returns a new descriptor built by
        /// LootDropItemReward.
        /// </summary>
        public IRewardDescriptor GetReward()
        {
            // To avoid allocating a new LootDropItemReward(LootDropItemRewardMessage) object every time we hit GetReward()
            // we cache the result
            // NOTE, this will need to change if the jsons get dynamically set during runtime
            if (_itemReward != null)
            {
                return _itemReward.GetReward();
            }
            if (_lootDropMessage.itemRewardMessage == null)
            {
                return null;
            }
            _itemReward = new LootDropItemReward(_lootDropMessage.itemRewardMessage);
            return _itemReward.GetReward();
        }

        // level range
        public int MinLevel
        {
            get { return _lootDropMessage.minLevel; }
        }
        public int MaxLevel
        {
            get { return _lootDropMessage.maxLevel; }
        }
        
        // criteria
        public bool IsValid ()
        {
            return isValidCriteria.IsCriterionMet (this);
        }

        // IComparable
        public int CompareTo(object other) 
        {
            // Casts without a type check, so comparing against anything but a BaseLootDrop throws
            // InvalidCastException. Ascending id order decides which weight slice each drop owns
            // in LootPool.SelectReward.
            BaseLootDrop otherLootDrop = (BaseLootDrop)other;

            return this.LootDropId.CompareTo (otherLootDrop.LootDropId);
        }
    }
}
