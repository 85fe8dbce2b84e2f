/*
 * Adds GetPictureLink to profiles, asking FacebookHelper for the picture link of the profile's
 * Fbuid at the default size.
 */
using Belsavel.Social;

namespace Belsavel.Core.GameContext {
  public static class IFBUserProfileExtensions {
    public static string GetPictureLink(this IFBUserProfile userProfile) {
      return FacebookHelper.Instance.GraphProfilePictureUrlForFbuid(userProfile.Fbuid, FacebookImageSizeConstants.kFacebookDefaultImageSize);
    }
  }
}
