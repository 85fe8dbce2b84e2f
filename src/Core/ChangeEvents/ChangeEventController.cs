/*
 * The queue that models push their change events to, in the order they happen, and its sending to
 * the game server. SubmitChangeEvents sends the pending events and drops them once the server took
 * them; a refused submission keeps them. The debug calls submit now, ask the server for a new
 * system data version, and make the next submission fail with a sync error.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	public class ChangeEventController : Singleton<ChangeEventController>, IAPIRequestObserver
	{
		List<IChangeEvent> _pendingChangeEvents = new List<IChangeEvent>();
		bool _forceSyncError;

		public IList<IChangeEvent> PendingChangeEvents
		{
			get { return _pendingChangeEvents; }
		}

		public void AddChangeEvent(IChangeEvent changeEvent)
		{
			_pendingChangeEvents.Add(changeEvent);
		}

		public void SubmitChangeEvents()
		{
			var message = new SubmitChangeEventsMessage(_pendingChangeEvents.ToList(), _forceSyncError);
			_forceSyncError = false;
			StormAPI.Instance.PerformRequest(message, this);
		}

		public void DebugSubmitChangeEvents()
		{
			SubmitChangeEvents();
		}

		public void DebugForceSDVUpdate()
		{
			StormAPI.Instance.PerformRequest<DebugUpdateSDVMessage>(this);
		}

		public void DebugForceSyncError()
		{
			_forceSyncError = true;
		}

		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			SubmitChangeEventsMessage submitted = request as SubmitChangeEventsMessage;
			if (submitted != null)
			{
				_pendingChangeEvents.RemoveAll(submitted.Sent.Contains);
			}
		}

		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
		}
	}
}
