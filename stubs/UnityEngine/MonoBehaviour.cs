// Stand-in for the Unity engine's MonoBehaviour: lifecycle messages and coroutines, run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool enableSent;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName));
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { coroutines.Find(c => c.Runs(routine))?.Stop(); }
		/// <summary>
		/// Invoke and InvokeRepeating run as coroutines in this same list, so this also cancels
		/// them, unlike Unity, where StopAllCoroutines leaves invokes running.
		/// </summary>
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) { StartCoroutine(Repeat(methodName, time, -1f)).kind = "invoke"; }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Repeat(methodName, time, repeatRate)).kind = "invoke"; }
		public void CancelInvoke() { foreach (Coroutine c in coroutines.ToArray()) if (c.kind == "invoke") c.Stop(); }

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			do
			{
				EngineLoop.Call(this, methodName);
				if (repeatRate < 0f) yield break;
				yield return new WaitForSeconds(repeatRate);
			} while (true);
		}

		public static void print(object message) { Debug.Log(message); }

		internal override void ResetEngineState(GameObject newOwner)
		{
			base.ResetEngineState(newOwner);
			awoken = false;
			started = false;
			enableSent = false;
			coroutines = new List<Coroutine>();
		}
	}
}
