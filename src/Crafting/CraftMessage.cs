/*
 * Protobuf contracts for craft data. The dictionary maps craft id to an untyped value, which
 * BaseCraftList casts to its message type. CraftMessage holds the craft definition, and its
 * CompareTo orders crafts by minLevel, then craftId.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Crafting
{
	[Serializable]
	[ProtoContractTemplate(true)]
	public class CraftDictionaryMessage : ProtobufDictionary<int, object>
	{
	}

	[ProtoContract]
	[Serializable]
	public class CraftMessage : ProtobufMessage, IComparable, ICraftMessage
	{
		public CraftMessage BaseCraft { get { return this; } }

		/// <summary>
		/// ProtoMember numbers are the wire tags, so changing one breaks reading data written with
		/// the old number.
		/// </summary>
		[ProtoMember(1)] public int craftId;
		[ProtoMember(2)] public CraftProductMessage product;
		[ProtoMember(3)] public List<CraftPartMessage> parts = new List<CraftPartMessage>();
		[ProtoMember(4)] public string name;
		[ProtoMember(5)] public string detail;
		[ProtoMember(6)] public int minLevel;
		[ProtoMember(7)] public int maturity;
		[ProtoMember(8)] public int fertilizeCost;
		[ProtoMember(9)] public int cost;
		[ProtoMember(10)] public int favorCost;
		[ProtoMember(11)] public long releaseStartTime;
		[ProtoMember(12)] public long releaseEndTime;
		[ProtoMember(13)] public bool isLimitedTimeCraft;
		// The minimum level the player must be to see this craft
		[ProtoMember(14)] public int minVisibleLevel;
		[ProtoMember(15)] public bool lockedByTask;

		public int CompareTo(object obj)
		{
			// obj must be a CraftMessage. Two crafts at minLevel 3 with ids 7 and 10 sort as 7,
			// then 10.
			CraftMessage comparedCraft = (CraftMessage) obj;
			int result = minLevel.CompareTo(comparedCraft.minLevel);
			if (result != 0)
			{
				return result;
			}

			result = craftId.CompareTo(comparedCraft.craftId);
			return result;
		}
	}
}
