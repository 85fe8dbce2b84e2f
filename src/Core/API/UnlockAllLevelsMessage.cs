/*
 * The debug request that unlocks every level for the player.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class UnlockAllLevelsMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		public UnlockAllLevelsMessage()
		{
			RequestMessage = new RequestMessage("unlockAllLevels");
		}
	}
}
