/*
 * Wire contract of the general player data: id, level, currencies, energy and device settings.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// ProtoMember numbers are the wire tags, so renumbering or reusing one breaks reading messages
	/// already stored or sent.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserInfoMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public long id;

		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public int cash;

		[ProtoMember(4)]
		public int favorAmount;

		[ProtoMember(5)]
		public int energy;

		[ProtoMember(6)]
		public bool effectsSoundEnabled;

		[ProtoMember(7)]
		public bool musicSoundEnabled;

		[ProtoMember(8)]
		public bool allLocalNotificationEnabled;

		[ProtoMember(9)]
		public bool rotationEnabled;

		/// <summary>
		/// UserInfo exposes this flag read-only, while its other booleans can be set.
		/// </summary>
		[ProtoMember(10)]
		public bool receivedFbInitialLoginBonus;
	}
}
