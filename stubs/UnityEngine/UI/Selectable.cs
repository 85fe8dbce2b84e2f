// Stand-in for UnityEngine.UI's Selectable: the interactable flag and the sprites of its states.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
	}
}
