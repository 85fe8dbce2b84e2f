/*
 * An error the game server answers with, or a connection failure: a message and a code. Code 503
 * marks the server's maintenance answer.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class ErrorMessage : ProtobufMessage
	{
		public const int kMaintenanceCode = 503;

		[ProtoMember(1)]
		public string message;

		[ProtoMember(2)]
		public int code;

		public ErrorMessage() { }

		public ErrorMessage(string message, int code)
		{
			this.message = message;
			this.code = code;
		}

		public bool IsMaintenanceError { get { return code == kMaintenanceCode; } }
	}
}
