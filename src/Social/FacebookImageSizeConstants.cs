/*
 * Holds the picture size names used when requesting profile pictures; kFacebookDefaultImageSize
 * aliases the square value, so changing one changes what default-size links ask for.
 */
namespace Belsavel.Social {

  public class FacebookImageSizeConstants {
    public const string kFacebookImageSizeLarge = "large";
    public const string kFacebookImageSizeNormal = "normal";
    public const string kFacebookImageSizeSmall = "small";
    public const string kFacebookImageSizeAlbum = "album";
    public const string kFacebookImageSizeSquare = "square";
    // This is the default size of the image if you don't use the optional parameter to get the picture
    public const string kFacebookDefaultImageSize = kFacebookImageSizeSquare;
  }
}
