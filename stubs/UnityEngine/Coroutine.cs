// Stand-in for the Unity engine's Coroutine: an IEnumerator resumed once a frame by EngineLoop
// (null waits a frame, WaitForSeconds waits game time, an IEnumerator runs nested, a Coroutine is waited for).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour _owner;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		float _resumeAt;
		int _frame;
		internal string kind;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			if (routine != null) _stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine) { return _stack.Contains(routine); }

		internal void Stop()
		{
			done = true;
			_owner.coroutines.Remove(this);
		}

		bool Ready()
		{
			if (_wait is WaitForSeconds) return Time.time >= _resumeAt;
			if (_wait is Coroutine) return ((Coroutine)_wait).done;
			return EngineLoop.frameCount > _frame;
		}

		internal void Resume()
		{
			if (done || (_waiting && !Ready())) return;
			_waiting = false;
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				if (!top.MoveNext()) { _stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { _stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				_wait = y;
				_waiting = true;
				_frame = EngineLoop.frameCount;
				if (y is WaitForSeconds) _resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			Stop();
		}
		bool _waiting;
	}
}
