/*
 * One item part of a price (CostMessage.items).
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Items
{
	[ProtoContract]
	[Serializable]
	public class ItemPartMessage : ProtobufMessage
	{
	}
}
