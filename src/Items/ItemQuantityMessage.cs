/*
 * A number of one item, as an order requires or rewards it.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	[ProtoContract]
	[Serializable]
	public class ItemQuantityMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;
	}
}
