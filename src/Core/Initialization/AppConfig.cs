/*
 * The build's settings, set on the boot scene's AppConfig component: the content version whose
 * asset manifests AssetManager loads, and an optional device identifier that replaces the
 * device's own (for testing with a fixed identity).
 */
namespace Belsavel.Core.Initialization
{
	public class AppConfig : Singleton<AppConfig>
	{
		public string ContentVersion = "";
		public string CustomDeviceIdentifier;
	}
}
