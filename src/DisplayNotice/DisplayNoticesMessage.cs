/*
 * Notices the game server sends for display, such as the mandatory notice with its maintenance
 * answer.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.DisplayNotice
{
	public interface INoticeMessage
	{
	}

	[ProtoContract]
	public class MandatoryNoticeMessage : ProtobufMessage, INoticeMessage
	{
		[ProtoMember(1)]
		public string title;

		[ProtoMember(2)]
		public string body;
	}

	[ProtoContract]
	public class DisplayNoticesMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<MandatoryNoticeMessage> displayNotices = new List<MandatoryNoticeMessage>();
	}
}
