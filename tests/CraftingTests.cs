/*
 * Tests crafting on a board cell: starting a craft, letting it mature, speeding it up with favor,
 * harvesting and collecting, and the cases where a start or a harvest is refused. StartBoard
 * resets the engine and loads every model from one game-context update, and CraftCell builds a
 * cell whose animator follows the craft through four states. Time is moved by shifting the cell's
 * startTime rather than by waiting, and frames are then run so the animator can pick up the
 * change.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Crafting;
using Belsavel.Game;
using Belsavel.Items;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class CraftingTests
	{
		/// <summary>
		/// A board with cell 5, craft 1 (two of item 10 and 30 cash for two of item 40, which stays
		/// on the board, after 60 seconds), craft 2 (costing 500 cash) and craft 8 (three of item 83,
		/// which goes to storage, after 300 seconds or for 5 favor), three of item 10 stored.
		/// </summary>
		static CellMessage StartBoard(int cash, int favor)
		{
			// Each model's propertyName matches a key of the context update below, which is how
			// each one receives its data.
			EngineLoop.Reset();
			var models = new GameObject("Models");
			models.AddComponent<UserInfo>().propertyName = "UserInfo";
			models.AddComponent<SharedBoard>().propertyName = "Board";
			models.AddComponent<CraftList>().propertyName = "Crafts";
			models.AddComponent<BoardStorageManager>().propertyName = "Storage";
			models.AddComponent<CellBoardItemList>().propertyName = "Items";
			var cell = new CellMessage { cellId = 5, itemId = 30 };
			var crafts = new CraftDictionaryMessage();
			// Craft 1 costs 30 cash and two of item 10, so starting it with 100 cash and three
			// stored leaves 70 cash and one of item 10.
			crafts.data[1] = new CraftMessage { craftId = 1, product = new CraftProductMessage { itemId = 40, quantity = 2 }, parts = { new CraftPartMessage { itemId = 10, quantity = 2 } }, maturity = 60, fertilizeCost = 5, cost = 30 };
			crafts.data[2] = new CraftMessage { craftId = 2, product = new CraftProductMessage { itemId = 40 }, cost = 500 };
			crafts.data[8] = new CraftMessage { craftId = 8, product = new CraftProductMessage { itemId = 83, quantity = 3 }, maturity = 300, fertilizeCost = 5 };
			var storage = new BoardStorageMessage();
			storage.data[10] = 3;
			var items = new ItemDictionaryMessage();
			items.data[40] = new ItemMessage { itemId = 40, cellBoardItem = new CellBoardItemMessage { onBoard = true } };
			// Item 40 is marked onBoard and item 83 is not; this decides whether a harvest leaves
			// the product on the cell or sends it straight to storage.
			items.data[83] = new ItemMessage { itemId = 83, cellBoardItem = new CellBoardItemMessage() };
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object>
			{
				{ "UserInfo", new AppUserInfoMessage { userInfo = new UserInfoMessage { level = 1, cash = cash, favorAmount = favor } } },
				{ "Board", new BoardMessage { boardId = 1, cells = { cell } } },
				{ "Crafts", crafts }, { "Storage", storage }, { "Items", items },
			});
			return cell;
		}

		static Animator CraftCell(out CraftCellBehaviour craftCell)
		{
			var go = new GameObject("Cell 5");
			// The object stays inactive while the states, transitions and cell id are set, and is
			// activated only afterwards, followed by a frame.
			go.SetActive(false);
			Animator animator = go.AddComponent<Animator>();
			animator.AddState("Idle", ScriptableObject.CreateInstance<CraftIdleState>());
			animator.AddState("Crafting", ScriptableObject.CreateInstance<CraftCraftingState>());
			animator.AddState("ReadyToHarvest", ScriptableObject.CreateInstance<CraftReadyToHarvestState>());
			animator.AddState("ReadyToCollect", ScriptableObject.CreateInstance<CraftReadyToCollectState>());
			// The transitions form one cycle, Idle, Crafting, ReadyToHarvest, ReadyToCollect and
			// back to Idle, each step taken on its named trigger.
			animator.AddTransition("Idle", "Crafting", "CraftStarted");
			animator.AddTransition("Crafting", "ReadyToHarvest", "CraftMaturityReached");
			animator.AddTransition("ReadyToHarvest", "ReadyToCollect", "Harvested");
			animator.AddTransition("ReadyToCollect", "Idle", "Collected");
			go.AddComponent<Cell>();
			craftCell = go.AddComponent<CraftCellBehaviour>();
			craftCell.cellId = 5;
			go.SetActive(true);
			EngineLoop.RunFrame();
			return animator;
		}

		[Fact]
		public void CraftOnACellRunsFromStartToHarvestAndCollect()
		{
			CellMessage cell = StartBoard(100, 10);
			Animator animator = CraftCell(out CraftCellBehaviour craftCell);
			Assert.True(new CraftModel(5).StartCraft(1));
			Assert.Equal(70, UserInfo.Instance.Cash);
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(10));
			// A successful start queues a StartCraft change event as the first pending event.
			Assert.IsType<StartCraftChangeEventMessage>(ChangeEventController.Instance.PendingChangeEvents[0]);
			EngineLoop.RunFrames(3);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Crafting"));
			// Moving the start back by 60 seconds, craft 1's maturity, makes the craft count as
			// mature on the next frames.
			cell.startTime -= 60;
			EngineLoop.RunFrames(3);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ReadyToHarvest"));
			// The first select harvests: the cell's craftId goes to 0 and the onBoard product,
			// item 40, stays on the cell as secondaryItemId.
			craftCell.Select();
			EngineLoop.RunFrames(2);
			Assert.Equal(0, cell.craftId);
			Assert.Equal(40, cell.secondaryItemId);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ReadyToCollect"));
			// The second select collects both of item 40 into storage and the cell returns to
			// Idle.
			craftCell.Select();
			EngineLoop.RunFrames(2);
			Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(40));
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		}

		[Fact]
		public void OnlyARunningCraftIsSpedUpAndIsThenHarvestedAtOnceIntoStorage()
		{
			CellMessage cell = StartBoard(100, 10);
			Animator animator = CraftCell(out CraftCellBehaviour craftCell);
			var model = new CraftModel(5);
			Assert.True(model.StartCraft(8));
			// With the start moved back by 300 seconds, craft 8 is already mature and Fertilize is
			// refused; once the time is restored it is accepted, and a second call is refused.
			cell.startTime -= 300;
			Assert.False(model.Fertilize());
			cell.startTime += 300;
			Assert.True(model.Fertilize());
			Assert.False(model.Fertilize());
			// Only the accepted fertilize is paid for: favor goes from 10 to 10 - 5 = 5.
			Assert.Equal(5, UserInfo.Instance.FavorAmount);
			EngineLoop.RunFrames(3);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ReadyToHarvest"));
			// Item 83 is not onBoard, so one select puts all three in storage and leaves no
			// secondary item, and the cell goes back to Idle without a collect step.
			craftCell.Select();
			Assert.Equal(3, BoardStorageManager.Instance.GetNumberInStorage(83));
			Assert.Equal(0, cell.secondaryItemId);
			EngineLoop.RunFrames(2);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
			// The queued change events are start, fertilize and harvest, in that order.
			Assert.Equal(new[] { typeof(StartCraftChangeEventMessage), typeof(FertilizeCraftChangeEventMessage), typeof(HarvestCraftChangeEventMessage) },
				ChangeEventController.Instance.PendingChangeEvents.Select(changeEvent => changeEvent.GetType()));
		}

		[Fact]
		public void CraftStartIsRefusedWithoutCashPartsOrAFreeCellAndHarvestWithoutACraft()
		{
			CellMessage cell = StartBoard(100, 10);
			var model = new CraftModel(5);
			// Craft 2 costs 500 cash against 100 held, and craft 3 is not in the craft list, so
			// both starts are refused.
			Assert.False(model.StartCraft(2));
			Assert.False(model.StartCraft(3));
			var harvest = new HarvestCraftModel(5);
			// Harvesting a cell with no craft fails, and the model reports -1 as its error code.
			Assert.False(harvest.HarvestCraft());
			Assert.Equal(-1, harvest.ErrorCode());
			Assert.True(model.StartCraft(1));
			// A second start on the busy cell is refused, and clearing craftId alone still does
			// not let a new craft start.
			Assert.False(model.StartCraft(1));
			cell.craftId = 0;
			Assert.False(model.StartCraft(1));
			// Cash and storage show only the one accepted start: 100 - 30 = 70 cash and 3 - 2 = 1
			// of item 10.
			Assert.Equal(70, UserInfo.Instance.Cash);
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(10));
		}

		[Fact]
		public void VisibleCraftsFollowThePlayersLevelAndReloadOnCraftUpdates()
		{
			StartBoard(100, 10);
			var crafts = new CraftDictionaryMessage();
			crafts.data[5] = new CraftMessage { craftId = 5, minLevel = 2 };
			crafts.data[3] = new CraftMessage { craftId = 3, minLevel = 2 };
			crafts.data[9] = new CraftMessage { craftId = 9, minVisibleLevel = 4 };
			crafts.data[1] = new CraftMessage { craftId = 1, minLevel = 1 };
			// The new crafts have not been sent yet, so the list still holds the three crafts
			// loaded by StartBoard.
			Assert.Equal(3, VisibleCraftList.Instance.Crafts.Count);
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "Crafts", crafts } });
			// At player level 1, craft 9 is hidden by its minVisibleLevel of 4, crafts 3 and 5
			// stay visible despite their minLevel of 2, and the list comes back sorted by id.
			Assert.Equal(new[] { 1, 3, 5 }, VisibleCraftList.Instance.Crafts.ConvertAll(craft => craft.craftId));
		}
	}
}
