// Stand-in for the Unity engine's Animator: a state machine of named states, each with its StateMachineBehaviours.
// The controller asset is not rebuilt: a scene builder adds the states with AddState (stand-in only); the first
// one added is entered when the Animator starts. Play and CrossFade switch state at once (exit, then enter);
// a trigger switches to the state of the same name when there is one, and is recorded in triggers. Each frame
// the current state's behaviours get OnStateUpdate. (A MonoBehaviour here so the frame loop updates it.)
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : MonoBehaviour
	{
		readonly Dictionary<string, List<StateMachineBehaviour>> _states = new Dictionary<string, List<StateMachineBehaviour>>();
		string _entryState;
		string _currentState;
		public readonly List<string> triggers = new List<string>();

		public void AddState(string name, params StateMachineBehaviour[] behaviours)
		{
			_states[name] = new List<StateMachineBehaviour>(behaviours);
			if (_entryState == null) _entryState = name;
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			return _states.Values.SelectMany(b => b).OfType<T>().ToArray();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = _currentState }; }

		public bool IsInTransition(int layerIndex) { return false; }

		public void Play(string stateName)
		{
			if (!_states.ContainsKey(stateName)) return;
			if (_currentState != null)
				foreach (StateMachineBehaviour b in _states[_currentState].ToArray()) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			_currentState = stateName;
			foreach (StateMachineBehaviour b in _states[stateName].ToArray()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (_states.ContainsKey(name)) Play(name);
		}

		void Start()
		{
			if (_currentState == null && _entryState != null) Play(_entryState);
		}

		void Update()
		{
			if (_currentState == null) return;
			string state = _currentState;
			foreach (StateMachineBehaviour b in _states[state].ToArray())
				if (_currentState == state) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
		}
	}
}
