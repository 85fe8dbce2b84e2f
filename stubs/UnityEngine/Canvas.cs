// Stand-in for the Unity engine's Canvas.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}
}
