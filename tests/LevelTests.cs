/*
 * Tests a level of the puzzle game from start to finish: winning, running out of moves, buying
 * moves or energy, refused swaps and debug shortcuts. Start resets the engine, makes a new player
 * and starts a small level with the given number of moves and red tiles wanted, returning the
 * controller. Tests then swap tiles through Program.Swap and check the score, the game state in
 * the controller's Animator, the player's energy and progress, and the queued change events.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Items;
using Belsavel.UI;
using Belsavel.Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	public class LevelTests
	{
		static AppGameController Start(int moves, int redWanted, out AppUserInfoMessage user)
		{
			EngineLoop.Reset();
			user = Program.NewPlayer();
			return Program.StartLevel(Program.SmallLevel(moves, redWanted), user);
		}

		/// <summary>
		/// Reads the board from the current board controller each time, so it follows the board of
		/// the running level.
		/// </summary>
		static AppPuzzleBoard Board
		{
			get { return Program.BoardController().Board; }
		}

		[Fact]
		public void MatchingTheGoalScoresTheMovesLeftWinsTheLevelAndRecordsItOnTheMap()
		{
			AppGameController controller = Start(2, 3, out AppUserInfoMessage user);
			// Before the win, the map node shows the locked sprite and the player has 4 energy.
			LevelNodeView node = Object.FindObjectOfType<LevelNodeView>();
			Assert.Equal("locked", node.GetComponent<Image>().sprite.name);
			Assert.Equal(4, user.userInfo.energy);
			// Swapping tile (0, 1) with (1, 1) makes the match; with a goal of three red tiles,
			// this one move wins the level.
			Assert.True(Program.Swap(0, 1, 1, 1));
			// The removals' 60 points and 50 for the move left, scored by the end-game bonus.
			Assert.Equal(60 + 50, controller.PuzzleGame.ScoreCalculator.Score);
			Assert.True(controller.PuzzleGame.GameWon);
			// The win records one star for level 1 and raises energy from 4 to 5.
			Assert.Equal(1, user.puzzleUserInfo.levelProgress[1].LevelProgress.stars);
			Assert.Equal(5, user.userInfo.energy);
			FinishLevelChangeEventMessage finish = ChangeEventController.Instance.PendingChangeEvents.OfType<FinishLevelChangeEventMessage>().Single();
			Assert.True(finish.won);
			Assert.Equal(1, finish.movesMade);
			// Closing the completion popup hides the game controller, shows the node unlocked and
			// enables its second image.
			GameObject.Find("LevelCompletionNewLevel").GetComponent<Popup>().Close();
			Assert.False(controller.gameObject.activeSelf);
			Assert.Equal("unlocked", node.GetComponent<Image>().sprite.name);
			Assert.True(node.GetComponentsInChildren<Image>()[1].enabled);
		}

		[Fact]
		public void RunningOutOfMovesOffersMovesAndDecliningLosesTheLevel()
		{
			// With one move and six red tiles wanted, the single swap cannot win, so the game
			// moves to the upsell state instead.
			AppGameController controller = Start(1, 6, out AppUserInfoMessage user);
			Assert.True(Program.Swap(0, 1, 1, 1));
			Animator phases = controller.GetComponent<Animator>();
			Assert.True(StateMachineUtils.IsCurrentState(phases, AppGameStateUpsell.stateName));
			// Declining the offer and running one frame loses the level: no progress is recorded
			// and energy stays at 4.
			controller.LoseLevel();
			EngineLoop.RunFrame();
			Assert.True(StateMachineUtils.IsCurrentState(phases, AppGameStateLost.stateName));
			Assert.False(controller.gameObject.activeSelf);
			Assert.False(ChangeEventController.Instance.PendingChangeEvents.OfType<FinishLevelChangeEventMessage>().Single().won);
			Assert.Empty(user.puzzleUserInfo.levelProgress);
			Assert.Equal(4, user.userInfo.energy);
		}

		[Fact]
		public void AnEnergyRefillOutOfMovesReplaysTheLevelInTheLoadedScene()
		{
			AppGameController controller = Start(1, 6, out AppUserInfoMessage user);
			Assert.True(Program.Swap(0, 1, 1, 1));
			AppItemList.Instance.propertyName = "Items";
			// Item 31 is set as the energy refill, worth 5, before AddLivesAndReplayLevel runs.
			AppConstants.Instance.Data.energyRefillItemId = 31;
			var items = new ItemDictionaryMessage();
			items.data[31] = new AppItemMessage { bonusAmount = 5 };
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "Items", items } });
			controller.AddLivesAndReplayLevel();
			// The assert relies on RunUntil returning true once the controller is playing again.
			Assert.True(EngineLoop.RunUntil(controller.IsPlaying, 100));
			Assert.Same(controller, AppGameController.Instance);
			Assert.Equal(1, controller.MovesLeft());
			// The refill adds 5 and the replay takes 1, so energy is 4 + 5 - 1 = 8.
			Assert.Equal(4 + 5 - 1, user.userInfo.energy);
		}

		[Fact]
		public void RefusedSwapsPutTheTilesBackAndAMatchIsClearedAndRefilled()
		{
			AppGameController controller = Start(5, 9, out AppUserInfoMessage user);
			Tile first = Board.SlotAt(0, 0).TileObject;
			// A diagonal swap and an adjacent swap that makes no match are both refused; the tile
			// stays in place and no move is used.
			Assert.False(Program.Swap(0, 0, 1, 1));
			Assert.False(Program.Swap(0, 0, 0, 1));
			Assert.Same(first, Board.SlotAt(0, 0).TileObject);
			Assert.Equal(5, controller.MovesLeft());
			// A matching swap uses one move, and afterwards every slot has a tile again and no
			// match is left on the board.
			Assert.True(Program.Swap(0, 1, 1, 1));
			Assert.Equal(4, controller.MovesLeft());
			Assert.True(Board.AllSlots().All(slot => slot.HasTile()));
			Assert.Empty(Board.FindMatches());
			Assert.True(controller.CurrentTileCountForType(Tile.TileType.Red) >= 3);
		}

		[Fact]
		public void DebugButtonsForceAWinOrTheOutOfMovesOfferWhichExtraMovesAnswer()
		{
			AppGameController controller = Start(5, 9, out AppUserInfoMessage user);
			var debug = new GameObject("Debug").AddComponent<AppDebugActions>();
			// The debug lose button is expected to reach the upsell state within two frames.
			debug.LoseButtonPressed();
			EngineLoop.RunFrames(2);
			Animator phases = controller.GetComponent<Animator>();
			Assert.True(StateMachineUtils.IsCurrentState(phases, AppGameStateUpsell.stateName));
			AppItemList.Instance.propertyName = "Items";
			// Item 30 is set as the extra-moves item, worth 5 moves, so accepting the offer gives
			// 5 moves and play resumes.
			AppConstants.Instance.Data.extraMovesItemId = 30;
			var items = new ItemDictionaryMessage();
			items.data[30] = new AppItemMessage { bonusType = BonusType.ExtraMoves, bonusAmount = 5 };
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "Items", items } });
			controller.AddMovesAndContinuePlaying();
			Assert.Equal(5, controller.MovesLeft());
			Assert.True(controller.IsPlaying());
			// The debug win button is expected to mark the game won within five frames.
			debug.WinButtonPressed(true);
			EngineLoop.RunFrames(5);
			Assert.True(controller.PuzzleGame.GameWon);
		}
	}
}
