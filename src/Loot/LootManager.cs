/*
 * Picks loot for a player and hands the rewards out. Configured loot entries list pool keys, and
 * each pool weighs its drops and picks one from a hash of a caller-supplied string and the user
 * id. A drop may name another pool instead of an item, and selection follows that chain to its
 * end. Per-drop roll counters, kept in a user-scoped model, force a drop once it has missed often
 * enough, and they are updated after each successful pick. Awake registers the manager with the
 * game context controller, whose RegisterModel runs InitGameContextModel; that creates the three
 * lists the rest of the class reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using System;
using Belsavel.Rewards;

namespace Belsavel.Loot
{
    [Serializable]
    public class LootManager : Singleton<LootManager>, IGameContextModel
    {
        /// <summary>
        /// Built in Awake from lootDropHandlerFactoryType, replacing any value set beforehand;
        /// GiveRewardsForLootDrops passes every reward batch to it.
        /// </summary>
        public ILootDropHandlerFactory lootDropHandlerFactory;

        /// <summary>
        /// Type picked in the inspector; Awake instantiates it with Activator.CreateInstance, so it
        /// needs a public parameterless constructor.
        /// </summary>
        [TypeReferences.ClassImplements(typeof(ILootDropHandlerFactory))]
        public TypeReferences.ClassTypeReference lootDropHandlerFactoryType;

        /// <summary>
        /// These keys become each list's propertyName, which HandleOnGameContextUpdated matches
        /// against the updated keys to decide what to reload.
        /// </summary>
        private const string kLootEntryGCModelKey = "LootEntry";
        private const string kLootPoolGCModelKey = "LootPool";
        private const string kUserLootTrackingGCModelKey = "userLootTracking";

        #region Game Context Models
        /// <summary>
        /// Lookup of loot entries by entry key, rebuilt from the game context data on Reload.
        /// </summary>
        [Serializable]
        class LootEntryList : GameContextModel<LootEntryListMessage, LootEntryList>
        {
            [SerializeField]
            private Dictionary<string, LootEntry> _lootEntryMap = new Dictionary<string, LootEntry>();

            /// <summary>
            /// Returns null when the key is absent, which SelectLootForLootEntry treats as an entry
            /// that yields nothing.
            /// </summary>
            public LootEntry LoadByEntryKey(string entryKey)
            {
                return _lootEntryMap.GetValueOrDefault(entryKey);
            }

            /// <summary>
            /// Clears first so removed entries disappear; with no data the map stays empty.
            /// Dictionary.Add throws on a repeated entry key, leaving the map partly filled.
            /// </summary>
            public void Reload()
            {
                _lootEntryMap.Clear();
                if (Data == null || Data.values == null)
                {
                    return;
                }
                for (var i = 0; i < Data.values.Length; i++)
                {
                    var lootEntry = new LootEntry(Data.values[i]);
                    _lootEntryMap.Add(lootEntry.EntryKey, lootEntry);
                }
            }
        }

        /// <summary>
        /// Same shape as LootEntryList, keyed by pool drop key; chained drops are resolved through
        /// LoadByDropKey.
        /// </summary>
        [Serializable]
        class LootPoolList : GameContextModel<LootPoolListMessage, LootPoolList>
        {
            [SerializeField]
            private Dictionary<string, LootPool> _lootPoolMap = new Dictionary<string, LootPool>();

            public LootPool LoadByDropKey(string dropKey)
            {
                return _lootPoolMap.GetValueOrDefault(dropKey);
            }

            public void Reload()
            {
                _lootPoolMap.Clear();
                if (Data == null || Data.values == null)
                {
                    return;
                }
                for (var i = 0; i < Data.values.Length; i++)
                {
                    var lootPool = new LootPool(Data.values[i]);
                    _lootPoolMap.Add(lootPool.DropKey, lootPool);
                }
            }
        }

        /// <summary>
        /// Per-user roll counters keyed by drop id, read by ShouldForceLootDrop and written by
        /// UpdateNumRollsAfterLootPoolDrop.
        /// </summary>
        [Serializable]
        public class UserLootTrackingList : GameContextModel<UserLootTrackingListMessage, UserLootTrackingList>
        {
            [SerializeField]
            private Dictionary<int, UserLootTracking> _userLootTrackingMap = new Dictionary<int, UserLootTracking>();

            public UserLootTracking LoadByDropId(int dropId)
            {
                return _userLootTrackingMap.GetValueOrDefault(dropId);
            }

            /// <summary>
            /// A missing counter is created at zero and updated at once, so its first value is 0 if
            /// lootDropId itself was rolled and 1 otherwise. Example: drop 12 has no counter and
            /// drop 9 is rolled, so drop 12 gets a count of 1.
            /// </summary>
            public void UpdateOrAddUserLootTracking(int lootDropId, int rolledLootDropId)
            {
                UserLootTracking userLootTracking = _userLootTrackingMap.GetValueOrDefault(lootDropId);
                if (userLootTracking == null)
                {
                    var trackingMessage = new UserLootTrackingMessage(lootDropId, 0);
                    userLootTracking = new UserLootTracking(trackingMessage);
                    _userLootTrackingMap[lootDropId] = userLootTracking;
                }
                userLootTracking.TrackLootRolled(rolledLootDropId);
            }

            /// <summary>
            /// Replaces any counters changed in memory with the values from the game context data.
            /// </summary>
            public void Reload()
            {
                _userLootTrackingMap.Clear();
                if (Data == null || Data.values == null)
                {
                    return;
                }
                for (var i = 0; i < Data.values.Length; i++)
                {
                    var lootTracking = new UserLootTracking(Data.values[i]);
                    _userLootTrackingMap.Add(lootTracking.DropId, lootTracking);
                }
            }
        }

        private LootEntryList _lootEntryList;
        private LootPoolList _lootPoolList;
        private UserLootTrackingList _userLootTrackingList;
        #endregion

        public LootManager() {}

        /// <summary>
        /// Subscribes to a static event, so OnDestroy must unsubscribe or the event would keep
        /// calling this destroyed instance.
        /// </summary>
        public void Awake()
        {
            lootDropHandlerFactory = (ILootDropHandlerFactory)Activator.CreateInstance(lootDropHandlerFactoryType.Type);
            GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated; // register events to update lootDropList and loot tables
            GameContextController.Instance.RegisterModel(this);
        }

        protected override void OnDestroy()
        {
            GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
            base.OnDestroy();
        }

        #region utils to give loots
        /// <summary>
        /// Takes a LootDropsForItemLoot and gives all the individual loots drops with proper tracking
        /// </summary>
        /// <returns>The tracking of the loot drop count.</returns>
        public Dictionary<int,int> GiveRewardsForLootDrops(LootDropsForItemLoot lootDropsForItemLoot, ILootDropChangeEvent lootDropChangeEvent)
        {
            // Use a dictionary to track aggregate loot drops
            var trackLootDropCount = new Dictionary<int,int>();
            // Counts are aggregated across all item loots, while rewards are batched per item
            // loot. Example: two item loots each holding drop 7 return {7: 2}.
            var enumerator = lootDropsForItemLoot.GetItemLootIdEnumerator();
            while(enumerator.MoveNext())
            {
                int itemLootId = enumerator.Current;
                List<ILootDrop> lootDrops = lootDropsForItemLoot.LootDrop(itemLootId);
                var rewards = new List<IRewardDescriptor>();

                for(int i = 0; i < lootDrops.Count; i++)
                {
                    ILootDrop lootDrop = lootDrops[i];
                    int lootDropId = lootDrop.LootDropId;
                    int trackingCount = 1;
                    if(trackLootDropCount.ContainsKey(lootDropId))
                    {
                        trackingCount += trackLootDropCount[lootDropId];
                    }
                    trackLootDropCount[lootDropId] = trackingCount;

                    IRewardDescriptor reward = lootDrop.GetReward();
                    rewards.AddIfNotNull(reward);
                }
                // Called once per item loot id, even when none of its drops yielded a reward.
                lootDropHandlerFactory.ApplyReward(rewards, lootDropChangeEvent, itemLootId);
            }
            return trackLootDropCount;
        }

        /// <summary>
        /// Takes a list <paramref name="lootEntryKeys"/> of loot entrys, prepends <paramref name="hashStringPrefix"/> before hashing and selects a loot drop from that loot <paramref name="outLootDrops"/> list.
        /// </summary>
        /// <returns>loot drops in <paramref name="outLootDrops"/></returns>
        public void SelectLootForLootEntries(List<string> lootEntryKeys, string hashStringPrefix, List<ILootDrop> outLootDrops) 
        {
            List<string> sortedLootEntryKeys = new List<string>(lootEntryKeys);
            sortedLootEntryKeys.Sort();

            int lootEntryIndex = 0;            
            foreach (string lootEntryKey in sortedLootEntryKeys)
            {
                string hashString = hashStringPrefix + lootEntryIndex;
                ++lootEntryIndex;
                SelectLootForLootEntry (lootEntryKey, hashString, outLootDrops);
            }
        }

        public void SelectLootForItemLootEntries(List<ItemLootEntry> itemLootEntries, string hashStringPrefix, LootDropsForItemLoot outLootDrops)
        {
            // Sorted by lootEntryKey so each entry's hash suffix does not depend on input order;
            // each entry fills its own list, stored under its itemLootId.
            itemLootEntries.Sort((i1, i2) => i1.lootEntryKey.CompareTo(i2.lootEntryKey));
            int lootEntryIndex = 0;
            for(int i = 0; i < itemLootEntries.Count; ++i)
            {
                var itemLootEntry = itemLootEntries[i];
                string hashString = hashStringPrefix + lootEntryIndex;
                ++lootEntryIndex;
                var lootDrops = new List<ILootDrop>();
                SelectLootForLootEntry(itemLootEntry.lootEntryKey, hashString, lootDrops);
                outLootDrops.AddLootDropRewardList(lootDrops, itemLootEntry.itemLootId);
            }
        }

        /// <summary>
        /// Takes a <paramref name="lootEntryKey"/> of loot entry, prepends <paramref name="hashStringPrefix"/> before hashing and selects a loot drop from that loot <paramref name="outLootDrops"/>list.
        /// </summary>
        /// <returns>loot drops in <paramref name="outLootDrops"/></returns>
        public void SelectLootForLootEntry(string lootEntryKey, string hashStringPrefix, List<ILootDrop> outLootDrops)
        {
            // Missing entries, and entries failing IsValid (the user level range criterion), add
            // nothing to outLootDrops.
            LootEntry lootEntry = _lootEntryList.LoadByEntryKey(lootEntryKey);
            if (lootEntry == null)
            {
                return;
            }

            if (!lootEntry.IsValid())
            {
                return;
            }

            // Copies before sorting so the entry's own key array keeps its order; each pool then
            // hashes from the prefix plus its sorted position, e.g. prefix "p3" and the second
            // pool give "p31".
            List<string> sortedKeys = new List<string>(lootEntry.LootPoolKeys);
            sortedKeys.Sort();

            var lootPoolIndex = 0;
            foreach (string lootPoolKey in sortedKeys)
            {
                string lootDropHashString = hashStringPrefix + lootPoolIndex;
                ++lootPoolIndex;
                // Fresh for each top-level pool, so only cycles within one chain are caught.
                List<string> visitedLootPools = new List<string>();
                LootPool lootPool = _lootPoolList.LoadByDropKey(lootPoolKey);
                if (lootPool == null)
                {
                    continue;
                }

                // A null result, for example when no drop in the pool is valid, skips this pool.
                ILootDrop lootDrop = lootPool.SelectReward(lootDropHashString);
                if (lootDrop == null)
                {
                    continue;
                }

                bool poolRevisited = false;
                // A drop with a key reward points at another pool; each pool's drop key is
                // appended to the hash string so every step rolls on a different string. Example:
                // "p31" followed into pool "gems" rolls on "p31gems".
                while (lootDrop.LootDropRewardKey != null) 
                {
                    visitedLootPools.Add(lootPool.DropKey);

                    lootPool = _lootPoolList.LoadByDropKey(lootDrop.LootDropRewardKey);
                    if (lootPool == null)
                    {
                        // Unknown pool key: lootPool becomes null, so the check after the loop
                        // adds nothing.
                        break;
                    }

                    lootDropHashString += lootPool.DropKey;
                    // Revisiting a pool already on this chain ends it with no drop, so the loop
                    // cannot run forever.
                    if (visitedLootPools.Contains(lootPool.DropKey))
                    {
                        poolRevisited = true;
                        break;
                    }

                    lootDrop = lootPool.SelectReward(lootDropHashString);
                    if (lootDrop == null)
                    {
                        break;
                    }
                }
                
                // Only a drop that ended the chain cleanly is recorded, and only the final pool's
                // counters move; intermediate pools keep their counts.
                if (!poolRevisited && lootPool != null && lootDrop != null)
                {
                    UpdateNumRollsAfterLootPoolDrop(lootPool, lootDrop.LootDropId);
                    outLootDrops.Add(lootDrop);
                }
            }
        }
        #endregion

        #region utils to track loot drop information
        /// <summary>
        /// To track a loot drop's rolling with <paramref name="lootDrop"/>
        /// </summary>
        public bool ShouldForceLootDrop(ILootDrop lootDrop)
        {
            // A non-positive MaxRolls means the drop has no guarantee.
            if(lootDrop.MaxRolls <= 0)
            {
                return false;
            }
            UserLootTracking userLootTracking = _userLootTrackingList.LoadByDropId(lootDrop.LootDropId);
            int numRolled = 0;
            if(userLootTracking != null)
            {
                numRolled = userLootTracking.NumRolled;
            }
            // Forces the roll after MaxRolls - 1 misses. Example: MaxRolls 5 with 4 recorded
            // misses gives 4 >= 4, so the drop is forced; with no record numRolled is 0, so
            // MaxRolls 1 forces every roll.
            return numRolled >= lootDrop.MaxRolls - 1;
        }

        /// <summary>
        /// To be called after the loot pool is rolled
        /// </summary>
        public void UpdateNumRollsAfterLootPoolDrop(LootPool lootPool, int selectedLootDropId)
        {
            // Every tracked, valid drop in the pool has its counter moved: reset for the selected
            // drop, incremented for the rest.
            foreach (int lootDropId in lootPool.LootDropIds)
            {
                var lootDrop = LootDropListFactory.GetLootDropList().LoadByLootDropId(lootDropId);
                if(lootDrop.MaxRolls <= 0)
                {
                    continue;
                }
                if(!lootDrop.IsValid())
                {
                    continue;
                }
                _userLootTrackingList.UpdateOrAddUserLootTracking(lootDrop.LootDropId, selectedLootDropId);
            }
        }
        #endregion

        #region IGameContextModel
        /// <summary>
        /// Initialize with a game context controller.
        /// </summary>
        /// <param name="gcController">Gc controller.</param>
        public void InitGameContextModel(GameContextController gcController)
        {
            // Each list lives as a component on its own child GameObject; the two loot lists are
            // cached as system data, tracking as user data.
            GameObject listObject;
            
            // Loot Entry - system - optional
            listObject = this.transform.AddChild("LootEntryList");
            _lootEntryList = listObject.AddComponent<LootEntryList>();
            _lootEntryList.propertyName = kLootEntryGCModelKey;
            _lootEntryList.optional = true;
            _lootEntryList.InitGameContextModel(gcController);
            _lootEntryList.cacheType = CacheDataType.System;

            // Loot Pool - system - optional
            listObject = this.transform.AddChild("LootPoolList");
            _lootPoolList = listObject.AddComponent<LootPoolList>();
            _lootPoolList.propertyName = kLootPoolGCModelKey;
            _lootPoolList.optional = true;
            _lootPoolList.InitGameContextModel(gcController);
            _lootPoolList.cacheType = CacheDataType.System;

            // User Loot Tracking - user - optional
            listObject = this.transform.AddChild("LootTrackingList");
            _userLootTrackingList = listObject.AddComponent<UserLootTrackingList>();
            _userLootTrackingList.propertyName = kUserLootTrackingGCModelKey;
            _userLootTrackingList.optional = true;
            _userLootTrackingList.InitGameContextModel(gcController);
            _userLootTrackingList.cacheType = CacheDataType.User;
        }
        #endregion

        /// <summary>
        /// The lists are null until InitGameContextModel has run, so earlier updates are ignored.
        /// The shared drop list is refreshed before the local lists reload.
        /// </summary>
        private void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
        {
            if (_lootEntryList == null || _lootPoolList == null || _userLootTrackingList == null)
            {
                return;
            }

            LootDropListFactory.GetLootDropList().HandleGameContextUpdated(updatedKeys);

            if (updatedKeys.ContainsKey(_lootEntryList.propertyName))
            {
                _lootEntryList.Reload();
            }

            if (updatedKeys.ContainsKey(_lootPoolList.propertyName))
            {
                _lootPoolList.Reload();
            }

            if (updatedKeys.ContainsKey(_userLootTrackingList.propertyName))
            {
                _userLootTrackingList.Reload();
            }
        }
    }
}
