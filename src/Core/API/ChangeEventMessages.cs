/*
 * The requests that send the change events to the game server (each event serialized; with
 * forceSyncError the server refuses them as out of sync), and the debug request for a new system
 * data version.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class SubmitChangeEventsMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		[ProtoMember(2)]
		public List<byte[]> changeEvents = new List<byte[]>();

		[ProtoMember(3)]
		public bool forceSyncError;

		public List<IChangeEvent> Sent { get; private set; }

		public SubmitChangeEventsMessage() { }

		public SubmitChangeEventsMessage(List<IChangeEvent> sent, bool forceSyncError)
		{
			RequestMessage = new RequestMessage("submitChangeEvents");
			Sent = sent;
			changeEvents = sent.Select(changeEvent => ((ProtobufMessage)changeEvent).Serialize()).ToList();
			this.forceSyncError = forceSyncError;
		}
	}

	[ProtoContract]
	public class DebugUpdateSDVMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		public DebugUpdateSDVMessage()
		{
			RequestMessage = new RequestMessage("debugUpdateSDV");
		}
	}
}
