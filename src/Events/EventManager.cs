/*
 * Game events: BroadcastEvent hands an event to every listener added for its type.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Events
{
	public class GameEvent
	{
	}

	public static class EventManager
	{
		/// <summary>
		/// Keyed by each event's exact runtime type, so a listener added for a base event type
		/// never receives derived events.
		/// </summary>
		static readonly Dictionary<Type, Action<GameEvent>> _listeners = new Dictionary<Type, Action<GameEvent>>();

		public static void AddListener<T>(Action<GameEvent> listener) where T : GameEvent
		{
			Action<GameEvent> current;
			_listeners.TryGetValue(typeof(T), out current);
			// Adding to a missing (null) entry yields just the new listener; adding one listener
			// twice makes it run twice.
			_listeners[typeof(T)] = current + listener;
		}

		public static void BroadcastEvent(GameEvent gameEvent)
		{
			Action<GameEvent> listeners;
			if (_listeners.TryGetValue(gameEvent.GetType(), out listeners) && listeners != null)
			{
				listeners(gameEvent);
			}
		}
	}
}
