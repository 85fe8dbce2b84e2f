// Stand-in for the Unity engine's AnimatorStateInfo: the current state's name and time in it.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string _name;
		readonly float _time;

		internal AnimatorStateInfo(string name, float time) { _name = name; _time = time; }

		public bool IsName(string name) { return _name == name || _name != null && name.EndsWith("." + _name); }
		public int shortNameHash { get { return Hash(_name); } }
		public int fullPathHash { get { return Hash("Base Layer." + _name); } }
		public float normalizedTime { get { return _time; } }

		internal static int Hash(string s)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in s ?? "") h = (h ^ c) * 16777619;
				return h;
			}
		}
	}
}
