using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Used to mark a gameObject to be destroyed the frame after it's created.
    ///
    /// This is useful in game scenes where you need to drop a GameObject in the 
    /// scene to declare an object in the inspector, but you don't want the 
    /// resulting reference in the build.
    /// </summary>
	public class SuicideBehaviour : MonoBehaviour {
        void Start()
        {
            Destroy(gameObject);
        }
	}
}
