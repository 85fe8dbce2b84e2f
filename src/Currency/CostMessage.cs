/*
 * Protobuf price record: a coin cost, a favor cost and an array of item parts.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.Items;

namespace Belsavel.Currency
{
	[ProtoContract]
	[Serializable]
	public class CostMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int coinCost;
		[ProtoMember(2)] public int favorCost;

		[ProtoMember(3)] public ItemPartMessage[] items;
	}
}
