// Stand-in for the game's server, which is not rebuilt: an HTTP listener on this machine
// (localhost) that receives the serialized requests StormAPI posts to <Address><request name> and
// answers them for one player. Login checks the device's checksum, refuses a banned device with
// "banned" and hands out the player's user info, the friends' leaderboard and the server's system
// data version; the Facebook requests link and unlink the account and keep the player's app
// requests and the friends who play, whose update is answered with the leaderboard; change
// events are counted, or refused as out of sync when the client asks for it; the debug requests
// raise the data version and unlock all levels; the order-board ticket request gets the server's
// ticket list; while a maintenance notice is set every request gets the maintenance error with
// that notice; an unknown request gets an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Core.Protobuf;
using Belsavel.DisplayNotice;
using Belsavel.OrderBoard;

namespace StandIns
{
	public class GameServer : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();

		public readonly string Address;
		public readonly List<string> Received = new List<string>();
		public readonly HashSet<string> BannedDevices = new HashSet<string>();
		public string SystemDataVersion = "1";
		public AppUserInfoMessage UserInfo = new AppUserInfoMessage { userInfo = new UserInfoMessage { id = 1, level = 1 }, puzzleUserInfo = new PuzzleUserInfoMessage() };
		public MandatoryNoticeMessage MaintenanceNotice;
		public string LinkedFbuid;
		public string AccessToken;
		public string AppRequests;
		public string GameFriends;
		public int ReceivedChangeEvents;
		public bool AllLevelsUnlocked;
		public StringToIntDictionaryMessage Leaderboard = new StringToIntDictionaryMessage();
		public OrderTicketListMessage OrderTickets = new OrderTicketListMessage { tickets = new List<SingleOrderTicketMessage>() };

		/// <summary>Listens on a free port of this machine.</summary>
		public GameServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Address = "http://localhost:" + port + "/";
			_listener.Prefixes.Add(Address);
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				var body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				string name = context.Request.Url.AbsolutePath.Trim('/');
				byte[] answer;
				lock (this)
				{
					Received.Add(name);
					answer = Answer(name, body.ToArray()).Serialize();
				}
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}

		static ResponseMessage Error(string message, int code)
		{
			return new ResponseMessage { errorMessage = new ErrorMessage(message, code) };
		}

		ResponseMessage Answer(string name, byte[] request)
		{
			if (MaintenanceNotice != null)
			{
				ResponseMessage maintenance = Error("The game is down for maintenance", ErrorMessage.kMaintenanceCode);
				maintenance.displayNotices = new DisplayNoticesMessage();
				maintenance.displayNotices.displayNotices.Add(MaintenanceNotice);
				return maintenance;
			}
			switch (name)
			{
				case "login":
					LoginMessage login = ProtobufMessage.Deserialize<LoginMessage>(request);
					if (login.checksum != MD5Utils.EncryptString(login.deviceId ?? "")) return Error("invalid checksum", 400);
					if (BannedDevices.Contains(login.deviceId)) return Error("banned", 403);
					var loggedIn = new ResponseMessage();
					loggedIn.gameContext["SystemDataVersion"] = SystemDataVersion;
					loggedIn.userInfo = UserInfo;
					loggedIn.leaderboard = Leaderboard;
					return loggedIn;
				case "facebookLogin":
					FacebookLoginMessage facebookLogin = ProtobufMessage.Deserialize<FacebookLoginMessage>(request);
					LinkedFbuid = facebookLogin.fbuid;
					AccessToken = EncryptRijndael.DecryptString(facebookLogin.accessToken);
					AppRequests = WebUtility.UrlDecode(facebookLogin.appRequests);
					return new ResponseMessage();
				case "facebookLogout":
					LinkedFbuid = null;
					return new ResponseMessage();
				case "facebookUpdateGameFriends":
					if (LinkedFbuid == null) return Error("No Facebook account is linked", 400);
					GameFriends = WebUtility.UrlDecode(ProtobufMessage.Deserialize<FacebookUpdateGameFriendsMessage>(request).friends);
					return new ResponseMessage { leaderboard = Leaderboard };
				case "submitChangeEvents":
					SubmitChangeEventsMessage submitted = ProtobufMessage.Deserialize<SubmitChangeEventsMessage>(request);
					if (submitted.forceSyncError) return Error("Out of sync", 409);
					ReceivedChangeEvents += submitted.changeEvents.Count;
					return new ResponseMessage();
				case "debugUpdateSDV":
					SystemDataVersion = (int.Parse(SystemDataVersion) + 1).ToString();
					var updated = new ResponseMessage();
					updated.gameContext["SystemDataVersion"] = SystemDataVersion;
					return updated;
				case "unlockAllLevels":
					AllLevelsUnlocked = true;
					return new ResponseMessage();
				case "getOrderBoardTicketList":
					return new ResponseMessage { orderTickets = OrderTickets };
				default:
					return Error("Unknown request " + name, 404);
			}
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
