/*
 * Picks one drop from a configured pool by weight. GetValidDrops resolves the pool's ids through
 * the shared drop list, keeps valid drops and narrows to forced drops when any exist; SelectReward
 * then maps a hash of the string and user id onto the weights.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Loot
{
    public class LootPool
    {
        private LootPoolMessage _lootPoolMessage;

        public LootPool(LootPoolMessage message)
        {
            _lootPoolMessage = message;
        }

        #region ILootPool
        public string DropKey { get { return _lootPoolMessage.dropKey; } }
        public int[] LootDropIds { get { return _lootPoolMessage.lootDropIds; } }

        public ILootDrop SelectReward(string hashString)
        {
            List<ILootDrop> validLootDrops;
            int totalWeight = GetValidDrops(out validLootDrops);
            if (validLootDrops.Count <= 0) 
            {
                return null;
            }

            // Checked before the modulo below, which would throw DivideByZeroException with a zero
            // total.
            if (totalWeight <= 0)
            {
                return null;
            }
            // Sorting by id fixes which weight slice each drop owns, whatever order the config
            // lists them in.
            validLootDrops.Sort();
            int hash = (int)(MathUtils.ComputeHash(hashString, GameContextModel<IUserInfoMessage, UserInfo>.Instance.Id) % totalWeight);
            // Walks the slices. Example: weights 3 and 5 (total 8) with hash 4 skip the first drop
            // (4 >= 3, leaving 1) and choose the second (1 < 5).
            for (int i = 0; i < validLootDrops.Count; ++i)
            {
                ILootDrop lootDrop = validLootDrops[i];
                if (hash < lootDrop.Weight) 
                {
                    return lootDrop;
                }
                hash -= lootDrop.Weight;
            }
            return null;
        }

        /// <summary>
        /// Forced drops (see LootManager.ShouldForceLootDrop) form their own pot; when any exist,
        /// only they compete, weighted among themselves. Returns the weight sum of the pot handed
        /// back.
        /// </summary>
        public int GetValidDrops(out List<ILootDrop> validLootDrops)
        {
            int[] lootDropIds = LootDropIds;
            List<ILootDrop> forcedLootDrops = new List<ILootDrop>();
            List<ILootDrop> otherLootDrops = new List<ILootDrop>();
            ILootDropList allDropsList = LootDropListFactory.GetLootDropList();

            int forcedWeight = 0;
            int otherWeight = 0;
            for (int i = 0; i != lootDropIds.Length; ++i)
            {
                ILootDrop lootDrop = allDropsList.LoadByLootDropId(lootDropIds[i]);
                if (!lootDrop.IsValid())
                {
                    continue;
                }

                if (Singleton<LootManager>.Instance.ShouldForceLootDrop(lootDrop))
                {
                    forcedLootDrops.Add(lootDrop);
                    forcedWeight += lootDrop.Weight;
                }
                else
                {
                    otherLootDrops.Add(lootDrop);
                    otherWeight += lootDrop.Weight;
                }
            }
            
            // Example: A (weight 10, forced) and B (weight 90) leave only A with total 10, so A
            // always wins.
            if (forcedLootDrops.Count > 0)
            {
                validLootDrops = forcedLootDrops;
                return forcedWeight;
            }
            validLootDrops = otherLootDrops;
            return otherWeight;
        }
        #endregion
    }
}
