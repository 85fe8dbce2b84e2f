/*
 * Wire contract of the constants shared by every game, sent inside the app's constants message.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.AppConstants
{
	[Serializable]
	[ProtoContract]
	public class SharedConstantsMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public bool useCurvedProratedFertilizeCost;

		[ProtoMember(2)]
		public IntToIntDictionaryMessage proratedFertilizeCostParameters;

		[ProtoMember(3)]
		public bool checkStorageCapacityForLoot;

		[ProtoMember(4)]
		public int timedOutLoginDelay;

		[ProtoMember(5)]
		public string androidProjectId;

		[ProtoMember(6)]
		public string crossPromoQuestThumbnailImagePath;
	}
}
