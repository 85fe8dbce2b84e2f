// Stand-in for the Unity engine's Sprite: a named image; missing art is a blank sprite.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}
}
