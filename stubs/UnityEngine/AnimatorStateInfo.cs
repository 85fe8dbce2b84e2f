// Stand-in for the Unity engine's AnimatorStateInfo: the name of an Animator's current state.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;

		public bool IsName(string name) { return stateName == name; }
	}
}
