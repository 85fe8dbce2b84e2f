/*
 * Exercises BoardOrderManager's delivery, maturity, completion, cooldown and favor purchases.
 * StartOrderBoard builds an inactive object holding the user, constants, board, storage and order
 * models, sets a cooldown speed-up base cost of 30 and a favor cost of 4 per missing item,
 * activates it, and pushes a context with order "a" active on board 1, order "b" buffered, three
 * of item 10 in storage and the given favor. Tests then check storage, favor and the queued change
 * events.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Items;
using Belsavel.OrderBoard;
using Belsavel.OrderBoard.ChangeEvents;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class OrderBoardTests
	{
		/// <summary>
		/// Every order needs 2 of item 10 and gives 1 of item 50; being assigned 10 seconds ago, a
		/// 600-second cooldown is still running and a 60-second maturity has not been reached.
		/// </summary>
		static OrderMessage Order(string hash, int cooldown, int maturity)
		{
			var requirements = new List<ItemQuantityMessage> { new ItemQuantityMessage { itemId = 10, quantity = 2 } };
			var rewards = new List<ItemQuantityMessage> { new ItemQuantityMessage { itemId = 50, quantity = 1 } };
			return new OrderMessage(hash, requirements, rewards) { cooldownDurationSeconds = cooldown, maturityDurationSeconds = maturity, assignedTime = TimeUtils.Now - 10 };
		}

		/// <summary>Order "a" active on board 1, order "b" (600 s cooldown) buffered, three of item 10 stored.</summary>
		static BoardOrderManager StartOrderBoard(int favor)
		{
			EngineLoop.Reset();
			var models = new GameObject("Models");
			models.SetActive(false);
			models.AddComponent<UserInfo>().propertyName = "UserInfo";
			models.AddComponent<SharedConstants>().propertyName = "SharedConstants";
			models.AddComponent<SharedBoard>().propertyName = "Board";
			models.AddComponent<BoardStorageManager>().propertyName = "Storage";
			BoardOrderManager manager = models.AddComponent<BoardOrderManager>();
			manager.propertyName = "Orders";
			manager.baseFertilizeCostToSpeedUpCooldown = 30;
			manager.favorCostPerMissingItem = 4;
			models.SetActive(true);
			var active = new ActiveOrdersDictionaryMessage();
			active.data["a"] = new BoardOrder(Order("a", 0, 60));
			var orders = new UserOrdersMessage { activeOrdersPerBoard = new UserActiveOrdersPerBoardDictionaryMessage(), bufferedOrders = new UserBufferedOrdersMessage() };
			orders.activeOrdersPerBoard.data[1] = active;
			orders.bufferedOrders.BufferedOrders.Add(new BoardOrder(Order("b", 600, 0)));
			var storage = new BoardStorageMessage();
			storage.data[10] = 3;
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object>
			{
				{ "UserInfo", new AppUserInfoMessage { userInfo = new UserInfoMessage { favorAmount = favor } } },
				{ "SharedConstants", new AppConstantsMessage { sharedConstants = new SharedConstantsMessage() } },
				{ "Board", new BoardMessage { boardId = 1 } },
				{ "Storage", storage }, { "Orders", orders },
			});
			return manager;
		}

		[Fact]
		public void OrderIsDeliveredMaturesAndCompletesIntoTheNextOrder()
		{
			BoardOrderManager manager = StartOrderBoard(0);
			// Delivering "a" takes 2 of the 3 stored item 10, leaving 1.
			Assert.True(manager.Deliver("a", null));
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(10));
			// Completion fails while the 60-second maturity runs; fertilizing maturity then lets
			// it complete.
			Assert.False(manager.Complete("a", "b", false, null));
			Assert.True(manager.GetSystem<OrderManagerDeliverySystem>().TryToFertilizeMaturityOnOrder(manager.GetActiveOrder("a")));
			IOrderMessage next = null;
			// Completion stores the reward of 1 item 50, makes buffered "b" active, removes it
			// from the buffer and hands it to the callback.
			Assert.True(manager.Complete("a", "b", false, order => next = order));
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(50));
			Assert.Equal("b", next.BaseOrder.hash);
			Assert.Null(manager.GetActiveOrder("a"));
			Assert.Same(next, manager.GetActiveOrder("b"));
			Assert.Null(manager.GetBufferedOrder("b"));
			// The completion is the only pending change event, naming "a" and next ticket "b".
			var completed = Assert.IsType<OrderBoardCompleteOrderChangeEventMessage>(Assert.Single(ChangeEventController.Instance.PendingChangeEvents));
			Assert.Equal(("a", "b"), (completed.hash, completed.nextTicketId));
		}

		[Fact]
		public void CooldownBlocksDeliveryUntilPaidForAndMissingItemsAreBoughtAtTheirFavorCost()
		{
			BoardOrderManager manager = StartOrderBoard(40);
			// With the third argument true, no item 50 is stored and a discard-ticket event comes
			// first in the list checked at the end.
			Assert.True(manager.Complete("a", "b", true, null));
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(50));
			// The 600-second cooldown on "b" blocks both delivery and buying missing items.
			Assert.False(manager.Deliver("b", null));
			Assert.False(manager.BuyMissingItems("b", null));
			int paid = 0;
			// Speeding up the cooldown costs the base 30 favor, taking favor from 40 to 10.
			Assert.True(manager.FertilizeCooldown("b", cost => paid = cost));
			Assert.Equal(30, paid);
			Assert.Equal(10, UserInfo.Instance.FavorAmount);
			// With storage emptied, "b" lacks both items: 2 × 4 = 8 favor buys them, storing 2 and
			// taking favor from 10 to 2.
			BoardStorageManager.Instance.UnstoreItem(10, 3);
			Assert.False(manager.Deliver("b", null));
			Assert.True(manager.BuyMissingItems("b", cost => paid = cost));
			Assert.Equal(8, paid);
			Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(10));
			// Emptied again, the purchase would cost 8 but only 2 favor is left, so it fails and
			// favor stays 2.
			BoardStorageManager.Instance.UnstoreItem(10, 2);
			Assert.False(manager.BuyMissingItems("b", null));
			Assert.Equal(2, UserInfo.Instance.FavorAmount);
			BoardStorageManager.Instance.StoreBoardItem(10, 2, false, false);
			Assert.True(manager.Deliver("b", null));
			// Speed-up and partial delivery each add an event after the discard, in that order.
			Assert.Equal(new[] { typeof(OrderBoardDiscardTicketChangeEventMessage), typeof(SpeedUpOrderBoardCooldownChangeEventMessage), typeof(OrderBoardCompletePartialOrderChangeEventMessage) },
				ChangeEventController.Instance.PendingChangeEvents.Select(changeEvent => changeEvent.GetType()));
		}
	}
}
