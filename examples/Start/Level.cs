// The level scene as the engine builds it: the camera, the board controller, the background and the
// board root, each with the tag AppGameController's Awake finds it by (the app's energy model, kept
// across scenes, carries its tag too), and the game controller with its puzzle game and the
// Animator of the level's phases. Then a small level from level data it holds is opened from its
// node on the world map and played, and the map is shown again.
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using System.IO;
using Belsavel.Energy;
using Belsavel.Game;
using Belsavel.Game.UI;
using Belsavel.Levels;
using UnityEngine;

public static partial class Program
{
	static GameObject Tagged(string name, string tag)
	{
		return new GameObject(name) { tag = tag };
	}

	/// <summary>Registers the level scene "Game".</summary>
	public static void RegisterLevelScene()
	{
		EngineLoop.RegisterScene(ApplicationController.GameSceneName, () =>
		{
			Tagged("Main Camera", "MainCamera").AddComponent<Camera>();
			GameObject board = Tagged("BoardController", "BoardController");
			board.AddComponent<AppBoardController>();
			Animator boardStates = board.AddComponent<Animator>();
			boardStates.AddState("Idle");
			boardStates.AddState(AppBoardStateEndGameBonus.stateName, ScriptableObject.CreateInstance<AppBoardStateEndGameBonus>());
			Tagged("Background", "BoardBackground").AddComponent<AppBackgroundController>();
			Tagged("Board", "Board");
			var game = new GameObject("GameController");
			game.SetActive(false);
			game.AddComponent<AppPuzzleGame>();
			Animator phases = game.AddComponent<Animator>();
			phases.AddState(AppGameStatePaused.stateName, ScriptableObject.CreateInstance<AppGameStatePaused>());
			phases.AddState(AppGameStatePreGame.stateName, ScriptableObject.CreateInstance<AppGameStatePreGame>());
			phases.AddState(AppGameStatePlaying.stateName, ScriptableObject.CreateInstance<AppGameStatePlaying>());
			phases.AddState(AppGameStateUpsell.stateName, ScriptableObject.CreateInstance<AppGameStateUpsell>());
			phases.AddState(AppGameStateLost.stateName, ScriptableObject.CreateInstance<AppGameStateLost>());
			game.AddComponent<AppGameController>();
			game.SetActive(true);
		});
	}

	/// <summary>
	/// Level 1: a 4 by 4 board of three colours, with the given moves to collect redWanted red. Rows 0 and
	/// 1 start as R O R Y / O R Y O, so swapping (0,1) with (1,1) lines up three red in row 0.
	/// otherTiles take the place of the tiles at their positions.
	/// </summary>
	public static AppLevelDataMessage SmallLevel(int moves, int redWanted, params AppLevelDataMessage.TileMessage[] otherTiles)
	{
		var level = new AppLevelDataMessage.AppLevelMessage { width = 4, height = 4, colors = 3, moves = moves, seed = 3 };
		level.goal.recipes.Add(new AppLevelDataMessage.RecipeMessage { type = (Recipe.RecipeType)Tile.Color.Red, amount = redWanted });
		Tile.Color[,] colours = { { Tile.Color.Red, Tile.Color.Orange, Tile.Color.Red, Tile.Color.Yellow }, { Tile.Color.Orange, Tile.Color.Red, Tile.Color.Yellow, Tile.Color.Orange } };
		for (int row = 0; row < 2; row++)
			for (int column = 0; column < 4; column++)
				level.tiles.Add(new AppLevelDataMessage.TileMessage { row = row, column = column, color = colours[row, column] });
		foreach (AppLevelDataMessage.TileMessage tile in otherTiles)
		{
			level.tiles.RemoveAll(placed => placed.row == tile.row && placed.column == tile.column);
			level.tiles.Add(tile);
		}
		return new AppLevelDataMessage { levelData = new LevelDataMessage { levelId = 1, energyCost = 1 }, appLevel = level };
	}

	static IntToStringDictionaryMessage Names(string prefix, IEnumerable<int> keys, List<string> names)
	{
		var map = new IntToStringDictionaryMessage();
		foreach (int key in keys)
		{
			map.data[key] = prefix + key;
			names.Add(prefix + key);
		}
		return map;
	}

	/// <summary>
	/// The app constants a level reads: the points of each kind of removal, and every tile's prefab
	/// and material name (blank placeholders with an Animator, the gopher's with its mesh view,
	/// registered in Resources and listed in the asset tables).
	/// </summary>
	public static AppConstantsMessage LevelConstants()
	{
		var names = new List<string> { "type_destroyer" };
		int[] colours = { 1, 2, 3, 4, 5, 6 };
		var prefabs = new TileToPrefabMapMessage
		{
			normalTiles = Names("tile_", colours, names),
			rowBlasterTiles = Names("row_blaster_", colours, names),
			columnBlasterTiles = Names("column_blaster_", colours, names),
			crossBlasterTiles = Names("cross_blaster_", colours, names),
			bombTiles = Names("bomb_", colours, names),
			vortexColoredTiles = Names("vortex_", colours, names),
			propertyTiles = Names("property_", (int[])Enum.GetValues(typeof(TilePrimaryPropertyType)), names),
			typeDestroyerTile = "type_destroyer",
		};
		names.Add("SpecialCreation");
		foreach (string name in names) EngineLoop.RegisterResource(name, () => new GameObject(name, typeof(Animator)));
		names.Add("Gopher");
		EngineLoop.RegisterResource("Gopher", () =>
		{
			var gopher = new GameObject("Gopher");
			TilePrimaryPropertyGopherBoardView view = gopher.AddComponent<TilePrimaryPropertyGopherBoardView>();
			EngineLoop.SetSerializedField(view, "_animation", gopher.AddComponent<S8Mesh>());
			EngineLoop.SetSerializedField(view, "_meshRenderer", gopher.AddComponent<MeshRenderer>());
			return gopher;
		});
		var materials = new List<string> { "gopher_material" };
		foreach (string kind in new[] { "breakable", "breakable_mining", "super_breakable_mining", "super_breakable_mining_recipe" })
			for (int count = 0; count <= 3; count++) materials.Add(kind + count + "_material");
		foreach (string name in materials) EngineLoop.RegisterResource(name, () => new Material { name = name });
		names.AddRange(materials);
		names.Add("WorldMapLevelNodeRecipe");
		WriteAssetContent(Path.Combine(Path.GetTempPath(), "belsavel-level-content"), names.ToArray());
		AssetManager.Instance.InitializeBeforeLogin();
		var scores = new IntToIntDictionaryMessage(new Dictionary<int, int> { { 1, 10 }, { 2, 20 }, { 3, 30 }, { 4, 50 } });
		return new AppConstantsMessage { tilePrefabs = prefabs, scores = scores };
	}

	/// <summary>
	/// With the player's data (5 energy), the app constants and the level in the game context,
	/// shows the world map with the level's node and taps it, as the player does; returns once the
	/// level is being played.
	/// </summary>
	public static AppGameController StartLevel(AppLevelDataMessage levelData, AppUserInfoMessage user)
	{
		RegisterLevelScene();
		RegisterViewPrefabs();
		AppConstants.Instance.propertyName = "appConstants";
		EnergyManager.Instance.propertyName = "UserInfo";
		EnergyManager.Instance.gameObject.tag = "EnergyManager";
		AppLevelDataDictionary.Instance.propertyName = "Levels";
		var levels = new AppLevelDataDictionaryMessage();
		levels.data[levelData.levelData.levelId] = levelData;
		GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "UserInfo", user }, { "appConstants", LevelConstants() }, { "Levels", levels } });
		PuzzleLevelProgressDictionary.Instance.propertyName = "UserInfo";
		PuzzleLevelProgressDictionary.Instance.LevelProgressFactory = new AppLevelProgressFactory();
		var map = new GameObject("WorldMap").AddComponent<WorldMapController>();
		var node = new GameObject("Node" + levelData.levelData.levelId);
		node.transform.SetParent(map.transform, false);
		LevelNodeController.Present(new LevelNodeController(levelData.levelData.levelId, node, map));
		EngineLoop.RunFrame();
		node.GetComponentInChildren<LevelNodeView>().NodePressed();
		EngineLoop.RunUntil(() => AppGameController.IsInstantiated() && AppGameController.Instance.IsPlaying(), 100);
		return AppGameController.Instance;
	}

	/// <summary>The level scene's board controller, found by its tag.</summary>
	public static AppBoardController BoardController()
	{
		return GameObject.FindGameObjectWithTag("BoardController").GetComponent<AppBoardController>();
	}

	/// <summary>Swaps two slots of the board as the player's touch would, then lets the level play on.</summary>
	public static bool Swap(int row, int column, int otherRow, int otherColumn)
	{
		AppBoardController board = BoardController();
		bool swapped = board.Swap(board.Board.SlotAt(row, column), board.Board.SlotAt(otherRow, otherColumn));
		EngineLoop.RunFrames(60);
		return swapped;
	}

	public static AppUserInfoMessage NewPlayer()
	{
		return new AppUserInfoMessage { userInfo = new UserInfoMessage { id = 7, level = 1, energy = 5 }, puzzleUserInfo = new PuzzleUserInfoMessage() };
	}

	static void RunLevel()
	{
		EngineLoop.Reset();
		AppUserInfoMessage user = NewPlayer();
		AppGameController controller = StartLevel(SmallLevel(2, 3), user);
		Console.WriteLine("Level 1 opened from its map node, playing with " + controller.MovesLeft() + " moves; energy " + user.userInfo.energy + ".");
		Console.WriteLine("Swap of two non-matching tiles accepted: " + Swap(3, 0, 3, 1) + ".");
		Console.WriteLine("Swap lining up three red accepted: " + Swap(0, 1, 1, 1) + ".");
		Console.WriteLine("Won: " + controller.PuzzleGame.GameWon + ", score " + controller.PuzzleGame.ScoreCalculator.Score + " with the end-game bonus for the move left, stars " + user.puzzleUserInfo.levelProgress[1].LevelProgress.stars + ", energy " + user.userInfo.energy + ".");
		GameObject.Find("LevelCompletionNewLevel").GetComponent<Belsavel.UI.Popup>().Close();
		Console.WriteLine("Level completion closed: back on the map, level 1's node " + UnityEngine.Object.FindObjectOfType<LevelNodeView>().GetComponent<UnityEngine.UI.Image>().sprite.name + ".");

		EngineLoop.Reset();
		user = NewPlayer();
		controller = StartLevel(SmallLevel(1, 6), user);
		Console.WriteLine("Energy " + user.userInfo.energy + "; the one move lines up three red of the six wanted: " + Swap(0, 1, 1, 1) + ".");
		Console.WriteLine("Out of moves without the goal: " + (StateMachineUtils.IsCurrentState(controller.GetComponent<Animator>(), AppGameStateUpsell.stateName) ? "extra moves offered" : "?") + ".");
		controller.LoseLevel();
		EngineLoop.RunFrames(2);
		Console.WriteLine("Declined: lost, energy " + user.userInfo.energy + "; back on the map: " + !controller.gameObject.activeSelf + ".");
	}
}
