// Stand-in for the Unity engine's Animator: a small state machine with parameters, triggers and
// state behaviours, stepped once a frame by EngineLoop. The controller asset of the real engine is
// built in code with AddState and AddTransition (stand-in only).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		class State { public string name; public List<StateMachineBehaviour> behaviours; }
		class Transition { public string from, to, parameter; public bool value; }

		List<State> _states = new List<State>();
		List<Transition> _transitions = new List<Transition>();
		Dictionary<string, object> _parameters = new Dictionary<string, object>();
		State _current;
		float _enteredAt;

		public void AddState(string name, params StateMachineBehaviour[] behaviours)
		{
			_states.Add(new State { name = name, behaviours = behaviours.ToList() });
		}

		/// from null means any state; parameter is a trigger or a bool that must equal value.
		public void AddTransition(string from, string to, string parameter, bool value = true)
		{
			_transitions.Add(new Transition { from = from, to = to, parameter = parameter, value = value });
		}

		public void SetTrigger(string name) { _parameters[name] = Trigger.Set; }
		public void ResetTrigger(string name) { _parameters.Remove(name); }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public bool GetBool(string name) { return _parameters.TryGetValue(name, out object v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { _parameters[name] = value; }
		public int GetInteger(string name) { return _parameters.TryGetValue(name, out object v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { _parameters[name] = value; }
		public float GetFloat(string name) { return _parameters.TryGetValue(name, out object v) && v is float ? (float)v : 0f; }

		public bool IsInTransition(int layerIndex) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Before its first step the Animator is in its default (first) state.
			string name = _current != null ? _current.name : _states.Count > 0 ? _states[0].name : "";
			return new AnimatorStateInfo(name, Time.time - _enteredAt);
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			return _states.SelectMany(s => s.behaviours).OfType<T>().ToArray();
		}

		public void Play(string stateName) { CrossFade(stateName, 0f); }
		public void CrossFade(string stateName, float transitionDuration)
		{
			State next = _states.Find(s => s.name == stateName);
			if (next != null) Enter(next);
		}

		internal void Tick()
		{
			if (_current == null && _states.Count > 0) { Enter(_states[0]); return; }
			foreach (Transition t in _transitions)
			{
				if (t.from != null && (_current == null || t.from != _current.name)) continue;
				if (!_parameters.TryGetValue(t.parameter, out object v)) continue;
				if (v is Trigger) _parameters.Remove(t.parameter);
				else if (!(v is bool) || (bool)v != t.value) continue;
				CrossFade(t.to, 0f);
				return;
			}
			if (_current != null)
				foreach (StateMachineBehaviour b in _current.behaviours.ToArray()) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		void Enter(State next)
		{
			if (_current != null)
				foreach (StateMachineBehaviour b in _current.behaviours.ToArray()) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			_current = next;
			_enteredAt = Time.time;
			foreach (StateMachineBehaviour b in next.behaviours.ToArray()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		internal override void ResetEngineState(GameObject newOwner)
		{
			base.ResetEngineState(newOwner);
			_states = _states.Select(s => new State { name = s.name, behaviours = s.behaviours.Select(b => Instantiate(b)).ToList() }).ToList();
			_transitions = new List<Transition>(_transitions);
			_parameters = new Dictionary<string, object>();
			_current = null;
		}

		public static int StringToHash(string name) { return AnimatorStateInfo.Hash(name); }

		enum Trigger { Set }
	}
}
