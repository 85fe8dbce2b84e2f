/*
 * The shared setup of every game. Start runs it once the scene's components have woken, then
 * raises OnSharedInitFinished for the app's own start.
 */
using System;
using UnityEngine;

namespace Belsavel.Core.Initialization
{
	public class SharedInit : MonoBehaviour
	{
		public static event Action OnSharedInitFinished;

		void Start()
		{
			DontDestroyOnLoad(gameObject);
			if (OnSharedInitFinished != null)
			{
				OnSharedInitFinished();
			}
		}
	}
}
