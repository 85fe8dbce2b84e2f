/*
 * Display strings shared by every game.
 */
namespace Belsavel.Core
{
	public static class SharedStrings
	{
		public const string NoCost = "Free";
	}
}
