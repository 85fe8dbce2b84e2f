// Stand-in for the Unity engine's KeyCode enum.
namespace UnityEngine
{
	public enum KeyCode { None, Escape, BackQuote, LeftBracket, RightBracket, A, B, C, D, E, F }
}
