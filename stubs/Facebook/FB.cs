// Stand-in for the Facebook SDK's FB, AccessToken and graph results. There is no Facebook here:
// the signed-in account is what the stand-in-only fields hold, AccessToken.CurrentAccessToken and
// FB.Graph (graph paths with the JSON they answer), which an example or a test fills. A path the
// account does not hold answers with an error.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod { GET, POST, DELETE }

	public interface IGraphResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken;

		public string TokenString;
		public string UserId;
	}

	public static class FB
	{
		public static readonly Dictionary<string, string> Graph = new Dictionary<string, string>();

		class GraphResult : IGraphResult
		{
			public string Error { get; set; }
			public string RawResult { get; set; }
		}

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			string path = query.Split('?')[0];
			string json;
			if (!IsLoggedIn) callback(new GraphResult { Error = "Not logged in to Facebook" });
			else if (Graph.TryGetValue(path, out json)) callback(new GraphResult { RawResult = json });
			else callback(new GraphResult { Error = "Unknown path " + path });
		}
	}
}
