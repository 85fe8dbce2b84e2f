/*
 * The header of every request to the game server: the name of the call, the client's version
 * (vsdrf) and the call type (ct, "b" for a blocking call).
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class RequestMessage : ProtobufMessage
	{
		[ProtoMember(1, Name = "name", IsRequired = true)]
		public string name;

		[ProtoMember(2)]
		public string vsdrf;

		[ProtoMember(3)]
		public string ct;

		public RequestMessage() { }

		public RequestMessage(string name)
		{
			this.name = name;
		}
	}
}
