/*
 * The queue that models push their change events to, in the order they happen.
 */
using System.Collections.Generic;

namespace Belsavel.Core.ChangeEvents
{
	public class ChangeEventController : Singleton<ChangeEventController>
	{
		List<IChangeEvent> _pendingChangeEvents = new List<IChangeEvent>();

		public IList<IChangeEvent> PendingChangeEvents
		{
			get { return _pendingChangeEvents; }
		}

		public void AddChangeEvent(IChangeEvent changeEvent)
		{
			_pendingChangeEvents.Add(changeEvent);
		}
	}
}
