/*
 * Runs actions that other threads queue with AddAction on the main thread, in order, at the next
 * Update.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core
{
	public class ThreadEventProcessor : Singleton<ThreadEventProcessor>
	{
		readonly Queue<Action> _actions = new Queue<Action>();

		public void AddAction(Action action)
		{
			lock (_actions)
			{
				_actions.Enqueue(action);
			}
		}

		void Update()
		{
			while (true)
			{
				Action action;
				lock (_actions)
				{
					if (_actions.Count == 0)
					{
						return;
					}
					action = _actions.Dequeue();
				}
				action();
			}
		}
	}
}
