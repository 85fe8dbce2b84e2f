/*
 * Runs a coroutine for code that is not a MonoBehaviour, on a hidden runner kept across scenes;
 * Stop ends it.
 */
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	public class CoroutineHelper
	{
		class Runner : MonoBehaviour
		{
		}

		static Runner _runner;
		readonly IEnumerator _routine;

		CoroutineHelper(IEnumerator routine)
		{
			_routine = routine;
		}

		public static CoroutineHelper StartCoroutine(IEnumerator routine)
		{
			if (_runner == null)
			{
				GameObject go = new GameObject("CoroutineHelper");
				Object.DontDestroyOnLoad(go);
				_runner = go.AddComponent<Runner>();
			}
			CoroutineHelper helper = new CoroutineHelper(routine);
			_runner.StartCoroutine(routine);
			return helper;
		}

		public void Stop()
		{
			if (_runner != null)
			{
				_runner.StopCoroutine(_routine);
			}
		}
	}
}
