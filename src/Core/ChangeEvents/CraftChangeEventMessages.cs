/*
 * The change events of crafting on a board cell: a craft started, fertilized and harvested (with
 * the product item it leaves).
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// Each craft event derives from ProtobufMessage because SubmitChangeEventsMessage casts every
	/// queued IChangeEvent to ProtobufMessage and serializes it into its changeEvents list.
	/// </summary>
	[ProtoContract]
	[Serializable]
	public class StartCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		/// <summary>
		/// The required header holds the event's timestamp; it is set only by the constructor and
		/// has a private setter.
		/// </summary>
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)] public int craftId;
		[ProtoMember(3)] public ulong cellId;

		public StartCraftChangeEventMessage(int craftId, ulong cellId)
		{
			// The ChangeEventMessage constructor stamps the current UTC time in Unix milliseconds,
			// so the event carries its creation time, not the time it is submitted.
			ChangeEventMessage = new ChangeEventMessage();
			this.craftId = craftId;
			this.cellId = cellId;
		}
	}

	[ProtoContract]
	[Serializable]
	public class FertilizeCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)] public ulong cellId;

		public FertilizeCraftChangeEventMessage(ulong cellId)
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.cellId = cellId;
		}
	}

	[ProtoContract]
	[Serializable]
	public class HarvestCraftChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
		public ChangeEventMessage ChangeEventMessage { get; private set; }

		[ProtoMember(2)] public ulong cellId;
		/// <summary>
		/// The item the harvest leaves on the cell, sent alongside the cell id.
		/// </summary>
		[ProtoMember(3)] public int productItemId;

		public HarvestCraftChangeEventMessage(ulong cellId, int productItemId)
		{
			ChangeEventMessage = new ChangeEventMessage();
			this.cellId = cellId;
			this.productItemId = productItemId;
		}
	}
}
