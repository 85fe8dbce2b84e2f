// Stand-in for UnityEngine.UI's Text.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
}
