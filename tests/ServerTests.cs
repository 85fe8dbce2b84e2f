/*
 * Runs the login scene against an in-process GameServer. StartLoginScene resets the engine loop,
 * points Program.ServerAddress at the new server, registers the server scenes and loads
 * "LoginScene"; each test disposes the server when its using block ends. Tests then log in, change
 * what the server answers and check the client's models, scenes and views.
 */
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Game.ChangeEvents;
using Belsavel.OrderBoard;
using Belsavel.Tutorials;
using Belsavel.Core.GameContext;
using Belsavel.DisplayNotice;
using Belsavel.DisplayNotice.UI;
using Belsavel.Game;
using Facebook.Unity;
using Soomla.Profile;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	public class ServerTests
	{
		static GameServer StartLoginScene()
		{
			EngineLoop.Reset();
			var server = new GameServer();
			Program.ServerAddress = server.Address;
			Program.RegisterServerScenes();
			Application.LoadLevel("LoginScene");
			return server;
		}

		[Fact]
		public void LoginBringsTheUserInfoAndTheBanComesAndGoesWithTheServersAnswer()
		{
			using (GameServer server = StartLoginScene())
			{
				// A first login brings data version "1" and user level 1.
				Assert.True(Program.LogIn());
				Assert.Equal("1", SystemDataVersion.Instance.SDV);
				Assert.Equal(1, UserInfo.Instance.Level);
				// Banning this device's Asid makes the next login, a second later, mark the user
				// banned and store the flag in PlayerPrefs.
				server.BannedDevices.Add(DeviceUtils.Instance.Asid);
				Thread.Sleep(1000);
				Program.LogIn();
				Assert.True(LoginController.Instance.isUserBanned);
				Assert.True(PlayerPrefsX.GetBool("BannedPlayerPrefsKey"));
				// Clearing the ban lets the next login lift it.
				server.BannedDevices.Clear();
				Thread.Sleep(1000);
				Program.LogIn();
				Assert.False(LoginController.Instance.isUserBanned);
			}
		}

		[Fact]
		public void FacebookLinkSendsTokenKeptAppRequestsAndFriendsWhoPlayAndLogoutUnlinks()
		{
			using (GameServer server = StartLoginScene())
			{
				Program.LogIn();
				string[] requestIds = null;
				// FBLoginLinker's event is static, so the handler is removed right after the link.
				FBLoginLinker.FBLoginEventCallback linked = ids => requestIds = ids;
				FBLoginLinker.OnServerFBLoginSuccess += linked;
				Program.LinkFacebook();
				FBLoginLinker.OnServerFBLoginSuccess -= linked;
				// The server holds the fbuid, token, app requests and game friends; request ids
				// arrive still wrapped in quotes.
				Assert.Equal("42", server.LinkedFbuid);
				Assert.Equal("token-42", server.AccessToken);
				Assert.Equal("{\"900\":{\"id\":\"900\",\"from\":\"7\"}}", server.AppRequests);
				Assert.Equal(new[] { "\"900\"" }, requestIds);
				Assert.Equal("{\"7\":{\"displayName\": \"Ana\"}}", server.GameFriends);
				// A name with quotes reaches the server whole when the connected profile starts again.
				FB.Graph["/me/friends"] = "{\"data\":[{\"id\":\"7\",\"name\":\"Ana \\\"A\\\"\",\"installed\":true}]}";
				ProfileEvents.OnSoomlaProfileInitialized();
				EngineLoop.RunFrames(5);
				Assert.Equal("{\"7\":{\"displayName\": \"Ana \\\"A\\\"\"}}", server.GameFriends);
				// Logging out of Facebook unlinks the account on the server within two frames.
				ProfileEvents.OnLogoutFinished(Provider.FACEBOOK);
				EngineLoop.RunFrames(2);
				Assert.Null(server.LinkedFbuid);
				AccessToken.CurrentAccessToken = null;
			}
		}

		[Fact]
		public void MaintenanceAndLostConnectionReachTheErrorScreenWhoseRetryReturnsToLogin()
		{
			using (GameServer server = StartLoginScene())
			{
				// With a maintenance notice set, login ends in ConnectionErrorScene within two
				// frames, showing the 503 text and the notice's title.
				server.MaintenanceNotice = new MandatoryNoticeMessage { title = "Maintenance", body = "Back soon" };
				Program.LogIn();
				EngineLoop.RunFrames(2);
				Assert.Equal("ConnectionErrorScene", EngineLoop.LoadedScene);
				Assert.Equal("503: The game is down for maintenance", Object.FindObjectOfType<ConnectionErrorView>().GetComponent<Text>().text);
				Assert.Equal("Maintenance", Object.FindObjectOfType<MandatoryNoticeView>().titleText.text);
				// Retry returns to LoginScene at once.
				Object.FindObjectOfType<ConnectionErrorView>().HandleRetryButtonPressed();
				Assert.Equal("LoginScene", EngineLoop.LoadedScene);
				// With the server gone, the next login is a connection error and no maintenance
				// notice is shown.
				server.Dispose();
				Program.LogIn();
				EngineLoop.RunFrames(2);
				Assert.Equal("ConnectionErrorScene", EngineLoop.LoadedScene);
				Assert.True(ConnectionErrorHandler.lastResponse.IsConnectionError);
				Assert.Null(Object.FindObjectOfType<MandatoryNoticeView>());
			}
		}

		[Fact]
		public void AsyncLoginErrorRetryLogsInWithTheButtonDisabledUntilTheAnswer()
		{
			using (GameServer server = StartLoginScene())
			{
				var view = new GameObject("AsyncLoginError").AddComponent<AsyncLoginConnectionErrorView>();
				view.retryButton = view.gameObject.AddComponent<Button>();
				// The controller is built only for its effect on the view; its reference is not
				// kept.
				new AsyncLoginConnectionErrorController(view);
				// Runs frames, sleeping 5 ms each, until at least one second of real time has
				// passed since start-up.
				EngineLoop.RunUntil(() => { Thread.Sleep(5); return Time.realtimeSinceStartup >= 1f; });
				bool disabledWhileWaiting = false;
				// Records whether the retry button was disabled at the moment login succeeded.
				LoginController.OnLoginSuccess += (request, response) => disabledWhileWaiting = !view.retryButton.interactable;
				view.OnRetryPressed();
				EngineLoop.RunFrames(2);
				Assert.True(LoginController.Instance.isLoggedIn);
				Assert.True(disabledWhileWaiting);
				Assert.True(view.retryButton.interactable);
			}
		}

		[Fact]
		public void DebugKeysAndActionsReachTheServerAndTheTicketListArrives()
		{
			using (GameServer server = StartLoginScene())
			{
				Program.LogIn();
				new GameObject("Debug").AddComponent<DebugSettings>();
				ChangeEventController.Instance.AddChangeEvent(new StartLevelChangeEventMessage());
				// After LeftBracket and a frame, the first debug submit leaves the event pending
				// and only the second sends it, which the server counts.
				Input.PressKey(KeyCode.LeftBracket);
				EngineLoop.RunFrame();
				ChangeEventController.Instance.DebugSubmitChangeEvents();
				Assert.Single(ChangeEventController.Instance.PendingChangeEvents);
				ChangeEventController.Instance.DebugSubmitChangeEvents();
				Assert.Empty(ChangeEventController.Instance.PendingChangeEvents);
				Assert.Equal(1, server.ReceivedChangeEvents);
				// BackQuote brings data version "2" within two frames.
				Input.PressKey(KeyCode.BackQuote);
				EngineLoop.RunFrames(2);
				Assert.Equal("2", SystemDataVersion.Instance.SDV);
				TutorialManager.Instance.currentTutorial = "intro";
				// C takes the user out of tutorial "intro".
				Input.PressKey(KeyCode.C);
				EngineLoop.RunFrame();
				Assert.False(TutorialManager.Instance.IsUserInTutorial());
				server.OrderTickets.tickets.Add(new SingleOrderTicketMessage { id = "t1" });
				// The property name is set before the request so the answer reaches the ticket
				// list.
				OrderTicketList.Instance.propertyName = "OrderTickets";
				var debug = new GameObject("DebugActions").AddComponent<AppDebugActions>();
				StormAPI.Instance.PerformRequest(new OrderBoardUpdateTicketsMessage(true), debug);
				Assert.Equal("t1", OrderTicketList.Instance.PopTopTicket().id);
				// Unlocking levels sets the server's flag and loads LoadingScene.
				debug.UnlockLevels();
				Assert.True(server.AllLevelsUnlocked);
				Assert.Equal("LoadingScene", EngineLoop.LoadedScene);
			}
		}
	}
}
