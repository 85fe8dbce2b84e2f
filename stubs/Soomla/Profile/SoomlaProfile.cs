// Stand-in for Soomla Profile's SoomlaProfile: there is no social network here. A login finishes at
// once with the stand-in-only SignedInProfile (the account the example or a test sets) and does
// nothing without one; a logout finishes at once; an invite is kept in the stand-in-only
// SentInvites.
using System.Collections.Generic;

namespace Soomla.Profile
{
	public static class SoomlaProfile
	{
		public static UserProfile SignedInProfile;
		public static readonly List<string> SentInvites = new List<string>();

		public static void Login(Provider provider)
		{
			if (SignedInProfile != null) ProfileEvents.OnLoginFinished(SignedInProfile, "");
		}

		public static void Logout(Provider provider)
		{
			ProfileEvents.OnLogoutFinished(provider);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle)
		{
			SentInvites.Add(inviteMessage);
		}
	}
}
