// The screens as the engine builds them: the view prefabs (settings dialog, invite dialog, world-map
// level node) with just the parts their views bind, and a world map with two worlds whose levels
// come from the game context; then a run of the settings dialog, the level nodes, the boats, the
// invite dialog and a login whose progress and friends' leaderboard the level nodes show.
using System;
using System.Collections.Generic;
using System.IO;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Game.UI;
using Belsavel.Levels;
using Belsavel.UI;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	static T Part<T>(GameObject view, string name) where T : Component
	{
		var part = new GameObject(name);
		part.transform.SetParent(view.transform, false);
		return part.AddComponent<T>();
	}

	/// <summary>Registers the view prefabs in Resources.</summary>
	public static void RegisterViewPrefabs()
	{
		EngineLoop.RegisterResource("SettingsDialog", () =>
		{
			var dialog = new GameObject("SettingsDialog", typeof(Dialog));
			SettingsView view = dialog.AddComponent<SettingsView>();
			view.soundEffectsToggle = Part<Toggle>(dialog, "SoundEffects");
			view.musicToggle = Part<Toggle>(dialog, "Music");
			view.hintsToggle = Part<Toggle>(dialog, "Hints");
			view.notificationsToggle = Part<Toggle>(dialog, "Notifications");
			view.rotationToggle = Part<Toggle>(dialog, "Rotation");
			view.socialPlatformButton = Part<Button>(dialog, "SocialPlatform");
			return dialog;
		});
		EngineLoop.RegisterResource("InviteIntroDialog", () => new GameObject("InviteIntroDialog", typeof(Dialog), typeof(InviteIntroDialogView)));
		EngineLoop.RegisterResource("WorldMapLevelNodeRecipe", () =>
		{
			var node = new GameObject("WorldMapLevelNodeRecipe", typeof(Button), typeof(Image));
			LevelNodeView view = node.AddComponent<LevelNodeView>();
			EngineLoop.SetSerializedField(view, "levelNumber", Part<FontController>(node, "LevelNumber"));
			EngineLoop.SetSerializedField(view, "_stars", new[] { Part<Image>(node, "Star1"), Part<Image>(node, "Star2"), Part<Image>(node, "Star3") });
			EngineLoop.SetSerializedField(view, "_lockedImageSprite", new Sprite { name = "locked" });
			EngineLoop.SetSerializedField(view, "_unlockedImageSprite", new Sprite { name = "unlocked" });
			return node;
		});
	}

	/// <summary>
	/// The map's part of the game context: two worlds starting at levels 1 and 4, the levels 1 to
	/// 4, and the player's progress with two stars on level 1, with the model of the friends'
	/// leaderboard that answers bring. Returns the player's data.
	/// </summary>
	public static AppUserInfoMessage StartWorldMap()
	{
		var models = new GameObject("Models");
		models.AddComponent<UserInfo>().propertyName = "UserInfo";
		models.AddComponent<PuzzleLevelProgressDictionary>().propertyName = "UserInfo";
		models.AddComponent<Worlds>().propertyName = "Worlds";
		models.AddComponent<AppLevelDataDictionary>().propertyName = "Levels";
		models.AddComponent<Leaderboard>().propertyName = "Leaderboard";
		var user = new AppUserInfoMessage { userInfo = new UserInfoMessage { id = 7, effectsSoundEnabled = true, musicSoundEnabled = true }, puzzleUserInfo = new PuzzleUserInfoMessage() };
		user.puzzleUserInfo.levelProgress[1] = new AppLevelProgressMessage { levelProgress = new LevelProgressMessage { levelId = 1, stars = 2 } };
		var levels = new AppLevelDataDictionaryMessage();
		for (int id = 1; id <= 4; id++) levels.data[id] = new AppLevelDataMessage { levelData = new LevelDataMessage { levelId = id }, appLevel = new AppLevelDataMessage.AppLevelMessage() };
		GameContextController.Instance.UpdateGameContext(new Dictionary<string, object>
		{
			{ "UserInfo", user }, { "Worlds", new WorldsMessage { values = new[] { 1, 4 } } }, { "Levels", levels },
		});
		return user;
	}

	/// <summary>A world map showing world 1 with the nodes of levels 1 and 2 and a boat to world 2.</summary>
	public static WorldMapController ShowWorldMap(out LevelNodeController[] nodes, out MapTransitionNode boat)
	{
		var map = new GameObject("WorldMap").AddComponent<WorldMapController>();
		nodes = new LevelNodeController[2];
		for (int i = 0; i < 2; i++)
		{
			var placeholder = new GameObject("Node" + (i + 1));
			placeholder.transform.SetParent(map.transform, false);
			nodes[i] = new LevelNodeController(i + 1, placeholder, map);
			LevelNodeController.Present(nodes[i]);
		}
		var boatObject = new GameObject("Boat");
		boatObject.SetActive(false);
		boatObject.transform.SetParent(map.transform, false);
		boat = boatObject.AddComponent<MapTransitionNode>();
		EngineLoop.SetSerializedField(boat, "_worldIdToTransitionTo", 2);
		EngineLoop.SetSerializedField(boat, "_mesh", boatObject.AddComponent<S8Mesh>());
		boatObject.SetActive(true);
		EngineLoop.RunFrames(2);
		return map;
	}

	static void RunScreens()
	{
		EngineLoop.Reset();
		RegisterViewPrefabs();
		WriteAssetContent(Path.Combine(Path.GetTempPath(), "belsavel-content"), "WorldMapLevelNodeRecipe");
		AssetManager.Instance.InitializeBeforeLogin();
		AppUserInfoMessage user = StartWorldMap();

		SettingsViewController.Present(new SettingsViewController());
		SettingsView settings = UnityEngine.Object.FindObjectOfType<SettingsView>();
		settings.soundEffectsToggle.isOn = false;
		settings.socialPlatformButton.Click();
		Console.WriteLine("Settings: sound effects " + (user.userInfo.effectsSoundEnabled ? "on" : "off") + ", Google Play sign-in says \"" + UnityEngine.Object.FindObjectOfType<MessageView>().bodyText.text + "\".");

		WorldMapController map = ShowWorldMap(out LevelNodeController[] nodes, out MapTransitionNode boat);
		LevelNodeView[] views = UnityEngine.Object.FindObjectsOfType<LevelNodeView>();
		foreach (LevelNodeView view in views) Console.WriteLine("Level node " + view.GetComponentInChildren<FontController>().text + ": " + view.GetComponent<Image>().sprite.name + ".");
		boat.MapTransitionPressed();
		Console.WriteLine("Boat to world 2 while locked: map shows world " + map.CurrentWorldId + ".");
		user.puzzleUserInfo.levelProgress[4] = new AppLevelProgressMessage { levelProgress = new LevelProgressMessage { levelId = 4 } };
		boat.MapTransitionPressed();
		Console.WriteLine("Boat to world 2 once unlocked: map shows world " + map.CurrentWorldId + ".");

		InviteIntroDialogController.Present(new InviteIntroDialogController(), ViewPresentation.Queued);
		UnityEngine.Object.FindObjectOfType<InviteIntroDialogView>().OnInviteButtonTapped();
		Console.WriteLine("Invites sent: " + SoomlaProfile.SentInvites.Count + ".");

		using (StandIns.GameServer server = LogInFromTheMap())
		{
			Image[] stars = map.transform.Find("Node1").GetComponentInChildren<LevelNodeView>().GetComponentsInChildren<Image>();
			Console.WriteLine("After a login the map shows the server's progress, star " + Array.FindLastIndex(stars, star => star.enabled) + " lit on level 1, and friend 8's picture on level 2: " + (map.transform.Find("Node2/8") != null) + ".");
		}
	}
}
