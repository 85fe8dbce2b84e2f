/*
 * The login request: the device id with its MD5 checksum, and the system data version and patch
 * id the client holds. Initialize fills the header and the device fields and returns the message.
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
	[ProtoContract]
	public class LoginMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1, Name = "requestMessage", IsRequired = true)]
		public RequestMessage RequestMessage { get; set; }

		[ProtoMember(2)]
		public string deviceId;

		[ProtoMember(3)]
		public string checksum;

		[ProtoMember(4)]
		public string systemDataVersion;

		[ProtoMember(5)]
		public string systemDataPatchId;

		public LoginMessage Initialize()
		{
			RequestMessage = new RequestMessage("login");
			deviceId = DeviceUtils.Instance.Asid;
			checksum = MD5Utils.EncryptString(deviceId);
			return this;
		}
	}
}
