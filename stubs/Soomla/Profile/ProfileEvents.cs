// Stand-in for Soomla Profile's ProfileEvents: the events its social logins raise. There is no social
// network here; SoomlaProfile raises them for the stand-in logins.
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
