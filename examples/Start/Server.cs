// The login and connection-error scenes as the engine builds them, and a run of the server requests
// against the game server stand-in: login, Facebook link with the friends who play, Facebook
// unlink, and a maintenance answer that reaches the connection error screen, whose retry returns
// to the login scene; and a login from the world map, whose answer the map's nodes show.
using System;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Initialization;
using Belsavel.DisplayNotice;
using Belsavel.DisplayNotice.UI;
using Belsavel.Game;
using Facebook.Unity;
using Soomla.Profile;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	/// <summary>The game server's address, the setting that the boot and login scenes' AppConfig holds.</summary>
	public static string ServerAddress = "";

	/// <summary>
	/// Registers "LoginScene" (the server address setting, the user info model, the login controller, the connection
	/// error handler and the Facebook linkers) and "ConnectionErrorScene" (a canvas with the
	/// presenter and its dialog prefab), with the mandatory notice dialog as a resource.
	/// </summary>
	public static void RegisterServerScenes()
	{
		EngineLoop.RegisterResource("ConnectionErrorDialog", () =>
		{
			var dialog = new GameObject("ConnectionErrorDialog");
			EngineLoop.SetSerializedField(dialog.AddComponent<ConnectionErrorView>(), "errorMsgText", dialog.AddComponent<Text>());
			return dialog;
		});
		EngineLoop.RegisterResource("Prefabs/Dialogs/MandatoryNoticeDialog", () =>
		{
			var dialog = new GameObject("MandatoryNoticeDialog");
			MandatoryNoticeView view = dialog.AddComponent<MandatoryNoticeView>();
			view.titleText = new GameObject("Title").AddComponent<Text>();
			view.bodyText = new GameObject("Body").AddComponent<Text>();
			return dialog;
		});
		EngineLoop.RegisterScene("LoginScene", () =>
		{
			var login = new GameObject("Login");
			login.AddComponent<AppConfig>().ServerUrl = ServerAddress;
			login.AddComponent<UserInfo>().propertyName = "UserInfo";
			login.AddComponent<LoginController>();
			login.AddComponent<ConnectionErrorHandler>();
			login.AddComponent<FBLoginLinker>();
			login.AddComponent<FBLogoutLinker>();
			login.AddComponent<FBFriendUpdater>();
		});
		EngineLoop.RegisterScene("ConnectionErrorScene", () =>
		{
			var screen = new GameObject("ConnectionError");
			screen.SetActive(false);
			ConnectionErrorPresenter presenter = screen.AddComponent<ConnectionErrorPresenter>();
			presenter.canvas = screen.AddComponent<Canvas>();
			presenter.dialogPrefab = Resources.Load<GameObject>("ConnectionErrorDialog");
			screen.SetActive(true);
		});
	}

	/// <summary>Logs in once the clock allows a login, and runs frames until the server has answered.</summary>
	public static bool LogIn()
	{
		EngineLoop.RunUntil(() => { Thread.Sleep(5); return Time.realtimeSinceStartup >= 1f; });
		bool answered = false;
		StormAPI_Answered(() => answered = true);
		LoginController.Instance.Login();
		EngineLoop.RunUntil(() => answered, 100);
		return LoginController.Instance.isLoggedIn;
	}

	static void StormAPI_Answered(Action answered)
	{
		Belsavel.Core.API.StormAPI.APIRequestCallback once = null;
		once = (request, response) => { LoginController.OnLoginSuccess -= once; LoginController.OnLoginError -= once; answered(); };
		LoginController.OnLoginSuccess += once;
		LoginController.OnLoginError += once;
	}

	/// <summary>
	/// The player's Facebook account as the Facebook and Soomla stand-ins hold it: a token, two
	/// friends of whom one plays, and two pending app requests, one without a sender (which the
	/// linker leaves out). The finished Soomla login starts the linker.
	/// </summary>
	public static void LinkFacebook()
	{
		AccessToken.CurrentAccessToken = new AccessToken { TokenString = "token-42", UserId = "42" };
		FB.Graph["/me/friends"] = "{\"data\":[{\"id\":\"7\",\"name\":\"Ana\",\"installed\":true},{\"id\":\"8\",\"name\":\"Ben\"}]}";
		FB.Graph["/me/apprequests"] = "{\"data\":[{\"id\":\"900\",\"from\":{\"id\":\"7\",\"name\":\"Ana\"}},{\"id\":\"901\"}]}";
		ProfileEvents.OnLoginFinished(new UserProfile { Provider = Provider.FACEBOOK, ProfileId = "42", Username = "Player" }, "");
		EngineLoop.RunFrames(5);
	}

	/// <summary>
	/// Logs in from the world map to a new game server stand-in that holds the player's progress
	/// (three stars and 5000 points on level 1) and a leaderboard with friend 8 on level 2; the
	/// login scene is loaded beside the map's.
	/// </summary>
	public static GameServer LogInFromTheMap()
	{
		var server = new GameServer();
		server.UserInfo.puzzleUserInfo.levelProgress[1] = new AppLevelProgressMessage { levelProgress = new LevelProgressMessage { levelId = 1, stars = 3, highScore = 5000 } };
		server.Leaderboard.data["8"] = 2;
		ServerAddress = server.Address;
		RegisterServerScenes();
		Application.LoadLevelAdditive("LoginScene");
		LogIn();
		return server;
	}

	static void RunServerJobs(GameServer server)
	{
		{
			RegisterServerScenes();
			Application.LoadLevel("LoginScene");
			Console.WriteLine("Logged in: " + LogIn() + ", system data version " + Belsavel.Core.GameContext.SystemDataVersion.Instance.SDV + ".");
			LinkFacebook();
			Console.WriteLine("Facebook linked as " + server.LinkedFbuid + "; friends who play: " + server.GameFriends + "; app requests: " + server.AppRequests + ".");
			ProfileEvents.OnLogoutFinished(Provider.FACEBOOK);
			EngineLoop.RunFrames(2);
			Console.WriteLine("Facebook unlinked: " + (server.LinkedFbuid == null) + ".");
			server.MaintenanceNotice = new MandatoryNoticeMessage { title = "Maintenance", body = "Back soon" };
			Thread.Sleep(1000); // LoginController keeps a second between logins.
			LogIn();
			EngineLoop.RunFrames(2);
			Console.WriteLine("Scene " + EngineLoop.LoadedScene + " shows \"" + UnityEngine.Object.FindObjectOfType<ConnectionErrorView>().GetComponent<Text>().text + "\" and the notice \"" + UnityEngine.Object.FindObjectOfType<MandatoryNoticeView>().bodyText.text + "\".");
			server.MaintenanceNotice = null;
			UnityEngine.Object.FindObjectOfType<ConnectionErrorView>().HandleRetryButtonPressed();
			Console.WriteLine("Retry loads " + EngineLoop.LoadedScene + "; logged in again: " + LogIn() + ".");
		}
	}
}
