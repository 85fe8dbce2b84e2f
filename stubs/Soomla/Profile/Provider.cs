// Stand-in for Soomla Profile's Provider: the social network a profile comes from.
namespace Soomla.Profile
{
	public enum Provider { FACEBOOK, GOOGLE, TWITTER }
}
