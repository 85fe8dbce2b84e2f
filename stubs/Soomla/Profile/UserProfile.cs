// Stand-in for Soomla Profile's UserProfile: a signed-in user's details from a provider.
namespace Soomla.Profile
{
	public class UserProfile
	{
		public Provider Provider;
		public string ProfileId;
		public string Email;
		public string Username;
		public string FirstName;
		public string LastName;
		public string AvatarLink;
	}
}
