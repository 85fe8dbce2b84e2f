/*
 * Header of every change event: when the change happened on the device.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	[Serializable]
	[ProtoContract]
	public class ChangeEventMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public long timestamp;

		public ChangeEventMessage()
		{
			timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
