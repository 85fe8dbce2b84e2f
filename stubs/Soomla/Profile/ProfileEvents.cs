// Stand-in for Soomla Profile's ProfileEvents: the events its social logins raise. There is no social
// network here; the SoomlaProfile stand-in raises them for its logins.
using System;

namespace Soomla.Profile
{
	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate { };
		public static Action<UserProfile, string> OnLoginFinished = delegate { };
		public static Action<Provider> OnLogoutFinished = delegate { };
	}
}
