/*
 * The build's settings, set on the scene's AppConfig component: the content version whose
 * asset manifests AssetManager loads, the game server's address that StormAPI sends requests to,
 * and an optional device identifier that replaces the device's own (for testing with a fixed
 * identity).
 */
namespace Belsavel.Core.Initialization
{
	public class AppConfig : Singleton<AppConfig>
	{
		public string ContentVersion = "";
		public string ServerUrl = "";
		public string CustomDeviceIdentifier;
	}
}
