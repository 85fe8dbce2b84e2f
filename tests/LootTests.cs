/*
 * Checks how a loot entry picks drops and how the picked drops turn into stored items. StartLoot
 * resets the engine loop, installs the reward and drop-handler factories, gives each model the
 * context key it reads, and pushes one context in which entry "chest" draws from pool "common"
 * (drops 1 and 2) and pool "rare" holds only drop 3. Each test passes its own drop list, then
 * calls SelectLootForLootEntry, which appends the chosen drops to the list it is given.
 */
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Loot;
using Belsavel.Rewards;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
    public class LootTests
    {
        /// <summary>
        /// Lets a UserInfoMessage sit in the context under "userInfo" as an IUserInfoMessage; the
        /// loot user is id 7 at level 3.
        /// </summary>
        class UserInfoHolder : IUserInfoMessage { public UserInfoMessage UserInfo { get; set; } }

        static LootManager StartLoot(params BaseLootDropMessage[] drops)
        {
            EngineLoop.Reset();
            RewardFactoryManager.SetFactory(new AppRewardFactory());
            UserInfo.Instance.propertyName = "userInfo";
            LootDropList.Instance.propertyName = "LootDrop";
            // The holder stays inactive while the manager is added and its handler factory type
            // and the models' property names are set, so these are already in place when it is
            // activated.
            var holder = new GameObject("Loot");
            holder.SetActive(false);
            LootManager manager = holder.AddComponent<LootManager>();
            manager.lootDropHandlerFactoryType = typeof(AppLootDropHandlerFactory);
            BoardStorageManager.Instance.propertyName = "Storage";
            Belsavel.Core.AppConstants.SharedConstants.Instance.propertyName = "appConstants";
            holder.SetActive(true);
            // Each key here must match a propertyName set above ("userInfo", "LootDrop",
            // "Storage", "appConstants") for that model to receive its message.
            GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> {
                { "userInfo", new UserInfoHolder { UserInfo = new UserInfoMessage { id = 7, level = 3 } } },
                { "LootDrop", new LootDropListMessage { values = drops } },
                { "Storage", new BoardStorageMessage() },
                { "appConstants", new Belsavel.Game.AppConstantsMessage { sharedConstants = new Belsavel.Core.AppConstants.SharedConstantsMessage() } },
                { "LootEntry", new LootEntryListMessage { values = new[] { new LootEntryMessage { entryKey = "chest", lootPoolKeys = new[] { "common" } } } } },
                { "LootPool", new LootPoolListMessage { values = new[] {
                    new LootPoolMessage { dropKey = "common", lootDropIds = new[] { 1, 2 } },
                    new LootPoolMessage { dropKey = "rare", lootDropIds = new[] { 3 } } } } },
            });
            return manager;
        }

        [Fact]
        public void EntryFollowsAKeyRewardIntoTheNextPool()
        {
            // Drop 2 needs level 9 and the user is level 3, so the test expects only drop 1 from
            // "common"; it is a key reward naming pool "rare", whose only drop is 3, and that is
            // the single drop that ends up in the list.
            LootManager manager = StartLoot(
                new BaseLootDropMessage { id = 1, weight = 5, keyRewardMessage = new LootDropKeyRewardMessage { dropKey = "rare" } },
                new BaseLootDropMessage { id = 2, weight = 5, minLevel = 9, itemRewardMessage = new LootDropItemRewardMessage { itemId = 50, itemQuantity = 1 } },
                new BaseLootDropMessage { id = 3, weight = 2, itemRewardMessage = new LootDropItemRewardMessage { itemId = 40, itemQuantity = 2 } });
            var drops = new List<ILootDrop>();
            manager.SelectLootForLootEntry("chest", "p", drops);
            ILootDrop drop = Assert.Single(drops);
            Assert.Equal(3, drop.LootDropId);
            var given = new LootDropsForItemLoot();
            given.AddLootDropRewardList(drops, 900);
            // The returned value indexed by drop id 3 reads 1, and storage gains item 40 at that
            // drop's quantity of 2.
            Assert.Equal(1, manager.GiveRewardsForLootDrops(given, null)[3]);
            Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(40));
        }

        [Fact]
        public void ADropMissedMaxRollsMinusOneTimesIsForced()
        {
            // Drop 1 outweighs drop 2 by 1000 to 1, so a plain roll almost always misses drop 2;
            // with maxRolls 2, one miss is enough for the next roll to force it.
            LootManager manager = StartLoot(
                new BaseLootDropMessage { id = 1, weight = 1000, itemRewardMessage = new LootDropItemRewardMessage { itemId = 10, itemQuantity = 1 } },
                new BaseLootDropMessage { id = 2, weight = 1, maxRolls = 2, itemRewardMessage = new LootDropItemRewardMessage { itemId = 20, itemQuantity = 1 } });
            var drops = new List<ILootDrop>();
            // At most two rolls, each with its own name ("roll0", "roll1"), stopping early once
            // drop 2 is the last one added; either way the last drop must be 2.
            for (int i = 0; i < 2 && (drops.Count == 0 || drops[drops.Count - 1].LootDropId != 2); i++)
            {
                manager.SelectLootForLootEntry("chest", "roll" + i, drops);
            }
            Assert.Equal(2, drops[drops.Count - 1].LootDropId);
        }
    }
}
