/*
 * A Facebook user: the player from a Soomla Profile login, or a friend from the graph.
 */
using LitJson;
using Soomla.Profile;

namespace Belsavel.Social
{
	public interface IFBUserProfile
	{
		string Fbuid { get; }
	}

	public class FBUserProfile : IFBUserProfile
	{
		public string Fbuid { get; private set; }
		public string Username { get; private set; }
		readonly UserProfile _profile;

		public FBUserProfile(UserProfile profile)
		{
			_profile = profile;
			Fbuid = profile.ProfileId;
			Username = profile.Username;
		}

		public FBUserProfile(string fbuid, string username)
		{
			Fbuid = fbuid;
			Username = username;
		}

		/// <summary>The profile's fields as a JSON object.</summary>
		public string ToJson
		{
			get { return JsonMapper.ToJson(_profile ?? new UserProfile { ProfileId = Fbuid, Username = Username }); }
		}
	}
}
