/*
 * Protobuf record of a craft's output: product item id, quantity and xp.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	[ProtoContract]
	[Serializable]
	public class CraftProductMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;
		[ProtoMember(3)] public int xp;
	}
}
