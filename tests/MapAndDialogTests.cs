/*
 * Drives the world map and its dialogs through Program helpers against the assets under
 * src/Resources. StartScreens resets the engine loop, registers view prefabs, writes asset content
 * to a temp folder, initializes assets before login and starts the world map, returning the user
 * message that tests then change. Tests present views, press their controls and read back the user
 * data, the shown sprites and the dialog queue.
 */
using System.IO;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using Belsavel.Core.MeshMerge;
using Belsavel.Game;
using Belsavel.Game.UI;
using Belsavel.UI;
using Belsavel.UI.Snapshotter;
using Facebook.Unity;
using Soomla.Profile;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	public class MapAndDialogTests
	{
		static AppUserInfoMessage StartScreens()
		{
			EngineLoop.Reset();
			// Climbs four folders from the test output directory to reach src/Resources, so it
			// depends on how deep the build output sits.
			EngineLoop.ResourcesPath = Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources");
			Program.RegisterViewPrefabs();
			Program.WriteAssetContent(Path.Combine(Path.GetTempPath(), "belsavel-test-content"), "WorldMapLevelNodeRecipe");
			AssetManager.Instance.InitializeBeforeLogin();
			return Program.StartWorldMap();
		}

		[Fact]
		public void SettingsAreShownToggledAndReadBackAndAFailedSignInShowsAMessage()
		{
			AppUserInfoMessage user = StartScreens();
			SettingsViewController.Present(new SettingsViewController());
			SettingsView view = Object.FindObjectOfType<SettingsView>();
			// The toggle starts on from the user's settings, and the canvas snapshot is shown
			// while the dialog is up.
			Assert.True(view.soundEffectsToggle.isOn);
			Assert.True(MainCanvasSnapshotter.IsDisplayed);
			// Turning the toggles off writes through to the user message, sets the SFX master
			// volume to 0 and turns hints off.
			view.soundEffectsToggle.isOn = false;
			view.hintsToggle.isOn = false;
			Assert.False(user.userInfo.effectsSoundEnabled);
			Assert.Equal(0f, Belsavel.Audio.AudioController.Instance.masterVolumeSFX);
			Assert.False(AppUserInfo.Instance.HintsEnabled);
			// The other direction: a changed message pushed through the context under "UserInfo"
			// refreshes the open view's music toggle.
			user.userInfo.musicSoundEnabled = false;
			GameContextController.Instance.UpdateGameContext(new System.Collections.Generic.Dictionary<string, object> { { "UserInfo", user } });
			Assert.False(view.musicToggle.isOn);
			// The test expects Google Play Games sign-in to fail here, which brings up a
			// MessageView with that text.
			view.socialPlatformButton.Click();
			Assert.Equal("Could not sign in to Google Play Games.", Object.FindObjectOfType<MessageView>().bodyText.text);
			// The snapshot is checked only after a frame has run following Hide.
			view.GetComponent<Dialog>().Hide();
			EngineLoop.RunFrame();
			Assert.False(MainCanvasSnapshotter.IsDisplayed);
		}

		[Fact]
		public void LevelNodesShowTheirLockAndStarsAndAnUnlockedOneOpensItsLevel()
		{
			StartScreens();
			WorldMapController map = Program.ShowWorldMap(out LevelNodeController[] nodes, out MapTransitionNode boat);
			LevelNodeView first = map.transform.Find("Node1").GetComponentInChildren<LevelNodeView>();
			LevelNodeView second = map.transform.Find("Node2").GetComponentInChildren<LevelNodeView>();
			// Node 1 is labelled "1" and unlocked while node 2 is locked.
			Assert.Equal("1", first.GetComponentInChildren<FontController>().text);
			Assert.Equal("unlocked", first.GetComponent<Image>().sprite.name);
			Assert.Equal("locked", second.GetComponent<Image>().sprite.name);
			// Index 0 is taken by the node's own Image, so indices 1 to 3 are the three stars, and
			// only the middle one is expected lit before login.
			Image[] stars = first.GetComponentsInChildren<Image>();
			Assert.Equal(new[] { false, true, false }, new[] { stars[1].enabled, stars[2].enabled, stars[3].enabled });
			// Pressing an unlocked node opens level 1.
			first.NodePressed();
			Assert.Equal(1, ApplicationController.Instance.levelId);
		}

		[Fact]
		public void ProgressAndFriendsTheServerHoldsReachTheMapByLoginAndFriendsUpdate()
		{
			StartScreens();
			WorldMapController map = Program.ShowWorldMap(out LevelNodeController[] nodes, out MapTransitionNode boat);
			// The server answers the login and is disposed when the block ends.
			using (GameServer server = Program.LogInFromTheMap())
			{
				Image[] stars = map.transform.Find("Node1").GetComponentInChildren<LevelNodeView>().GetComponentsInChildren<Image>();
				// After login the third star of node 1 is lit and node 2 gets a child named "8".
				Assert.True(stars[3].enabled);
				Assert.NotNull(map.transform.Find("Node2/8"));
				// With leaderboard entry "7" set, linking Facebook places children "7" and "me"
				// under node 1; the access token the link left is cleared afterwards.
				server.Leaderboard.data["7"] = 1;
				Program.LinkFacebook();
				AccessToken.CurrentAccessToken = null;
				Assert.NotNull(map.transform.Find("Node1/7"));
				Assert.NotNull(map.transform.Find("Node1/me"));
				Thread.Sleep(1000);
				Program.LogIn();
				// A second login, a second after the first, brings in a high score of 5000 for
				// level 1.
				Assert.Equal(5000, PuzzleLevelProgressDictionary.Instance.HighScoreForLevel(1));
			}
		}

		[Fact]
		public void BoatMovesTheMapOnlyToAnUnlockedWorld()
		{
			AppUserInfoMessage user = StartScreens();
			WorldMapController map = Program.ShowWorldMap(out LevelNodeController[] nodes, out MapTransitionNode boat);
			Assert.Equal("world_map/boat1_rightnoarrow.pbin", boat.GetComponent<S8Mesh>().pbinPath);
			// World 2 has no level progress yet, so the first press keeps world 1; adding progress
			// for level 4 lets the next press move to world 2.
			boat.MapTransitionPressed();
			Assert.Equal(1, map.CurrentWorldId);
			user.puzzleUserInfo.levelProgress[4] = new AppLevelProgressMessage();
			boat.MapTransitionPressed();
			Assert.Equal(2, map.CurrentWorldId);
		}

		[Fact]
		public void InviteDialogWaitsItsTurnInTheQueueAndSendsTheInvite()
		{
			StartScreens();
			// Emptied first so the single-invite assertion counts only this test's invite.
			SoomlaProfile.SentInvites.Clear();
			var message = new MessageViewController("Hello", "First");
			// The message is queued first, so the invite dialog queued after it does not appear
			// until the message is hidden.
			MessageViewController.Present(message, ViewPresentation.Queued);
			InviteIntroDialogController.Present(new InviteIntroDialogController(), ViewPresentation.Queued);
			Assert.Null(Object.FindObjectOfType<InviteIntroDialogView>());
			Object.FindObjectOfType<MessageView>().GetComponent<Dialog>().Hide();
			// Hiding the message brings up the invite dialog without a frame; tapping invite sends
			// one invite and the dialog is gone after the next frame.
			Object.FindObjectOfType<InviteIntroDialogView>().OnInviteButtonTapped();
			Assert.Single(SoomlaProfile.SentInvites);
			EngineLoop.RunFrame();
			Assert.Null(Object.FindObjectOfType<InviteIntroDialogView>());
		}

		[Fact]
		public void DebugLabelShowsTheUserIdAndMergedMeshesHideTheirOwnRenderer()
		{
			StartScreens();
			// The label shows user id "7" once a frame has run.
			var label = new GameObject("Label", typeof(Text));
			label.AddComponent<DebugUserInfoLabel>();
			EngineLoop.RunFrame();
			Assert.Equal("7", label.GetComponent<Text>().text);
			// Adding the merge component merges at once and disables the object's renderer;
			// deactivating the object undoes both.
			var mesh = new GameObject("Mesh", typeof(MeshRenderer), typeof(MeshFilter));
			MeshMergeComponent merge = mesh.AddComponent<MeshMergeComponent>();
			Assert.True(merge.IsMerged());
			Assert.False(mesh.GetComponent<MeshRenderer>().enabled);
			mesh.SetActive(false);
			Assert.False(merge.IsMerged());
			Assert.True(mesh.GetComponent<MeshRenderer>().enabled);
		}
	}
}
