/*
 * The game's debug logging switch, set from DebugSettings.
 */
namespace Belsavel.Core
{
	public static class S8Debug
	{
		public static bool loggingEnabled = true;
	}
}
