/*
 * Protobuf record of one part a craft needs: item id and quantity.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	[ProtoContract]
	[Serializable]
	public class CraftPartMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int itemId;
		[ProtoMember(2)] public int quantity;
	}
}
