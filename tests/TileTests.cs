/*
 * Plays tile behaviours on the small level that Program builds. At describes a tile, StartWith
 * starts the level with the given tiles and returns its board, and PlayRedMatch adds the swap of
 * (0,1) with (1,1), which makes a red match. Property reads a slot's primary property as a given
 * type, and Kept reports which watched slots still hold their starting tile object. Each test
 * places its own tiles and checks the board after one or two swaps.
 */
using System.Linq;
using Belsavel.Game;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class TileTests
	{
		/// <summary>
		/// Colour, count and special type default to none, 0 and none.
		/// </summary>
		static AppLevelDataMessage.TileMessage At(int row, int column, TilePrimaryPropertyType type, Tile.Color color = Tile.Color.None, int count = 0, SpecialTileType special = SpecialTileType.None)
		{
			return new AppLevelDataMessage.TileMessage { row = row, column = column, propertyType = type, color = color, count = count, specialType = special };
		}

		/// <summary>Starts the small level with the given tiles placed and returns its board.</summary>
		static AppPuzzleBoard StartWith(params AppLevelDataMessage.TileMessage[] tiles)
		{
			EngineLoop.Reset();
			Program.StartLevel(Program.SmallLevel(5, 9, tiles), Program.NewPlayer());
			return Program.BoardController().Board;
		}

		/// <summary>Plays the level's red match (swapping (0,1) with (1,1)) with the given tiles placed.</summary>
		static AppPuzzleBoard PlayRedMatch(out bool swapped, params AppLevelDataMessage.TileMessage[] tiles)
		{
			AppPuzzleBoard board = StartWith(tiles);
			// swapped carries Program.Swap's result.
			swapped = Program.Swap(0, 1, 1, 1);
			return board;
		}

		static T Property<T>(AppPuzzleBoard board, int row, int column) where T : class
		{
			// `as T` gives null when the slot holds another kind of property, which the popcorn
			// and morph tests read as the piece being gone.
			return board.SlotAt(row, column).TileObject.PrimaryProperty as T;
		}

		[Fact]
		public void DeadweightNeverMatches()
		{
			// Deadweight at (0,2) makes the swap fail, and the deadweight stays.
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(0, 2, TilePrimaryPropertyType.Deadweight));
			Assert.False(swapped);
			Assert.NotNull(Property<TilePrimaryPropertyDeadweight>(board, 0, 2));
		}

		[Fact]
		public void MiningLayersCountDownWithMatchesBesideThem()
		{
			// Three mining layers beside the match lose one or two, while the super-breakable
			// piece keeps both of its layers.
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(1, 2, TilePrimaryPropertyType.BreakableMining, count: 3), At(1, 3, TilePrimaryPropertyType.SuperBreakableMining, count: 2));
			Assert.True(swapped);
			int layersLeft = Property<TilePrimaryPropertyBreakableMining>(board, 1, 2).message.count;
			Assert.InRange(layersLeft, 1, 2);
			Assert.Equal(2, Property<TilePrimaryPropertySuperBreakableMining>(board, 1, 3).message.count);
		}

		[Fact]
		public void GopherBesideAMatchIsStunnedAndNotRemoved()
		{
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(1, 2, TilePrimaryPropertyType.Gopher));
			TilePrimaryPropertyGopher gopher = Property<TilePrimaryPropertyGopher>(board, 1, 2);
			// Stunned, it could not dig out at the turn's end and woke up idle instead.
			Assert.Equal(TilePrimaryPropertyGopher.State.Idle, gopher.state);
			Assert.True(gopher.hasMovedThisTurn);
		}

		[Fact]
		public void GopherThatNeverFellDoesNotLandAndOneStunnedInTheSecondTurnWakes()
		{
			AppLevelDataMessage.TileMessage[] rows = { At(2, 0, TilePrimaryPropertyType.Normal, Tile.Color.Orange), At(2, 1, TilePrimaryPropertyType.Normal, Tile.Color.Yellow), At(2, 2, TilePrimaryPropertyType.Normal, Tile.Color.Red), At(2, 3, TilePrimaryPropertyType.Normal, Tile.Color.Orange), At(3, 0, TilePrimaryPropertyType.Normal, Tile.Color.Yellow), At(3, 1, TilePrimaryPropertyType.Normal, Tile.Color.Orange), At(3, 2, TilePrimaryPropertyType.Normal, Tile.Color.Yellow), At(3, 3, TilePrimaryPropertyType.Gopher) };
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, rows);
			// The gopher has never fallen, so its landing sound must not have played in turn one.
			Assert.True(swapped);
			Assert.DoesNotContain(Belsavel.Audio.AudioController.Instance.playedSFX, played => played.Key == "sfx_gopher_land.wav");
			// Swapping (2,1) with (3,1) lines up three yellow beside the gopher in turn 2.
			Assert.True(Program.Swap(2, 1, 3, 1));
			TilePrimaryPropertyGopher gopher = Property<TilePrimaryPropertyGopher>(board, 3, 3);
			// In turn two the gopher's count reads 0 and it is idle again.
			Assert.Equal(0, gopher.message.count);
			Assert.Equal(TilePrimaryPropertyGopher.State.Idle, gopher.state);
		}

		[Fact]
		public void FourInARowLeavesAColumnBlasterAtTheSwappedSlot()
		{
			// A red at (0,3) makes four red in row 0, leaving a red column blaster at the swapped
			// slot (0,1).
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(0, 3, TilePrimaryPropertyType.Normal, Tile.Color.Red));
			TilePrimaryPropertySpecial special = Property<TilePrimaryPropertySpecial>(board, 0, 1);
			Assert.Equal(SpecialTileType.ColumnBlaster, special.message.specialType);
			Assert.Equal(Tile.Color.Red, special.message.tileColor);
			// Collected for the red column blaster recipe, it flies that recipe's image.
			Recipe.RecipeType recipe = Recipe.RecipeType.RecipeTypeSpecialTileMin + (int)Tile.Color.Red;
			Assert.True(special.RecipeIngredient.FulfillsRecipe(recipe));
			Assert.Equal(Recipe.IngredientImage(Recipe.RecipeState.RecipeStateNone, recipe), special.RecipeIngredient.FlyingIngredientImage);
			// Set up again, the piece keeps one Displacement root under the tile.
			Tile tile = board.SlotAt(0, 1).TileObject;
			special.SetupGameObject(tile, null);
			EngineLoop.RunFrames(2);
			Assert.Single(tile.tileBehaviour.transform.Cast<Transform>(), child => child.name == "Displacement");
		}

		[Fact]
		public void RowBlasterInAMatchClearsItsRow()
		{
			// A red row blaster at (0,0) becomes part of the red match.
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(0, 0, TilePrimaryPropertyType.Special, Tile.Color.Red, special: SpecialTileType.RowBlaster));
			Assert.True(swapped);
			// The yellow tile at the end of row 0 is taken by the blast.
			Assert.True(AppGameController.Instance.CurrentTileCountForType(Tile.TileType.Yellow) >= 1);
		}

		[Fact]
		public void PopcornBesideAMatchBreaksAndOtherwiseSpreads()
		{
			// Beside the match the popcorn at (1,2) is removed; placed at (3,3) instead, it
			// spreads so that two popcorn pieces are on the board.
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(1, 2, TilePrimaryPropertyType.Spreadable));
			Assert.Null(Property<TilePrimaryPropertySpreadable>(board, 1, 2));
			board = PlayRedMatch(out swapped, At(3, 3, TilePrimaryPropertyType.Spreadable));
			Assert.Equal(2, board.AllSlots().Count(slot => slot.TileObject.PrimaryProperty is TilePrimaryPropertySpreadable));
		}

		[Fact]
		public void MorphBesideAMatchTakesItsColourAndThenMatchesIt()
		{
			AppPuzzleBoard board = PlayRedMatch(out bool swapped, At(1, 2, TilePrimaryPropertyType.Morph), At(2, 2, TilePrimaryPropertyType.Normal, Tile.Color.Red), At(3, 2, TilePrimaryPropertyType.Normal, Tile.Color.Red));
			// Red a frame after the swap, the morph's match with the reds below it clears without another swap.
			Assert.Null(Property<TilePrimaryPropertyMorph>(board, 1, 2));
			Assert.Empty(board.FindMatches());
			// Rebuilt while a delayed morph waits, the piece still morphs at the next match beside it.
			board = StartWith(At(3, 3, TilePrimaryPropertyType.Morph));
			Tile tile = board.SlotAt(3, 3).TileObject;
			TilePrimaryPropertyMorph morph = Property<TilePrimaryPropertyMorph>(board, 3, 3);
			// The first update, given 1f, leaves the morph waiting; the piece is rebuilt, then
			// updated with 0f, and after two frames it is red.
			tile.AdjacentMatchColor = Tile.Color.Red;
			morph.UpdateWithAdjacentMatch(tile, 1f);
			morph.SetupGameObject(tile, null);
			morph.UpdateWithAdjacentMatch(tile, 0f);
			EngineLoop.RunFrames(2);
			Assert.Equal(Tile.Color.Red, morph.message.color);
		}

		[Fact]
		public void WaterLeavesTheBoardAtADropTarget()
		{
			EngineLoop.Reset();
			// A falling obstacle starts at (3,0) on a drop target slot, and after the swap one
			// falling obstacle tile is counted.
			AppLevelDataMessage level = Program.SmallLevel(5, 9, At(3, 0, TilePrimaryPropertyType.FallingObstacle));
			level.appLevel.slotProperties.Add(new AppLevelDataMessage.SlotPropertyMessage { row = 3, column = 0, type = TileSlotPropertyType.DropTarget });
			Program.StartLevel(level, Program.NewPlayer());
			Assert.True(Program.Swap(0, 1, 1, 1));
			Assert.Equal(1, AppGameController.Instance.CurrentTileCountForType(Tile.TileType.TileTypeFallingObstacle));
		}

		/// <summary>
		/// Kept's string follows this order: (1,2), (2,2), (3,2), (0,3), (1,3).
		/// </summary>
		static readonly int[][] Watched = { new[] { 1, 2 }, new[] { 2, 2 }, new[] { 3, 2 }, new[] { 0, 3 }, new[] { 1, 3 } };

		/// <summary>Plays the red match and tells, for each watched slot, whether its tile is still the one it started with.</summary>
		static string Kept(params AppLevelDataMessage.TileMessage[] tiles)
		{
			AppPuzzleBoard board = StartWith(tiles);
			// Tiles are compared by reference, so a slot refilled by a new tile reads "-" even if
			// the colour is the same.
			Tile[] before = Watched.Select(cell => board.SlotAt(cell[0], cell[1]).TileObject).ToArray();
			Assert.True(Program.Swap(0, 1, 1, 1));
			return string.Concat(Watched.Select((cell, i) => board.SlotAt(cell[0], cell[1]).TileObject == before[i] ? "k" : "-"));
		}

		[Fact]
		public void ColumnCrossAndBombClearTheirShapeAndTypeDestroyerItsColour()
		{
			// No special keeps all five; a column blaster at (0,2) takes column 2; a cross also
			// takes (0,3) in row 0; a bomb takes (1,2), (0,3) and (1,3) but leaves (2,2) and
			// (3,2).
			Assert.Equal("kkkkk", Kept());
			Assert.Equal("---kk", Kept(At(0, 2, TilePrimaryPropertyType.Special, Tile.Color.Red, special: SpecialTileType.ColumnBlaster)));
			Assert.Equal("----k", Kept(At(0, 2, TilePrimaryPropertyType.Special, Tile.Color.Red, special: SpecialTileType.CrossBlaster)));
			Assert.Equal("-kk--", Kept(At(0, 2, TilePrimaryPropertyType.Special, Tile.Color.Red, special: SpecialTileType.Bomb)));
			// A colourless type destroyer swapped into the red match must remove every red tile,
			// including those outside the match.
			AppPuzzleBoard board = StartWith(At(0, 1, TilePrimaryPropertyType.Special, special: SpecialTileType.TypeDestroyer));
			Tile[] reds = board.AllSlots().Select(slot => slot.TileObject).Where(tile => tile.TileColor == Tile.Color.Red).ToArray();
			Assert.True(reds.Length > 3, "the board holds red tiles beyond the three of the match");
			Assert.True(Program.Swap(0, 1, 1, 1));
			Assert.DoesNotContain(board.AllSlots(), slot => reds.Contains(slot.TileObject));
		}
	}
}
