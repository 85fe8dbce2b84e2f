/*
 * Protobuf message with the server state for the four request counters and the HUD dismiss time;
 * member numbers 1 to 4 and 100 fix the wire layout, and each info field starts non-null.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social {
  [Serializable, ProtoContract]
  public class FacebookUserInfoMessage : ProtobufMessage {
    [ProtoMember(1)]
    public AppRequestInfoMessage giftSendInfo = new AppRequestInfoMessage();

    [ProtoMember(2)]
    public AppRequestInfoMessage giftAcceptInfo = new AppRequestInfoMessage();

    [ProtoMember(3)]
    public AppRequestInfoMessage askForHelpAcceptInfo = new AppRequestInfoMessage();

    [ProtoMember(4)]
    public AppRequestInfoMessage askForHelpSendInfo = new AppRequestInfoMessage();

    [ProtoMember(100)]
    public long hudButtonDismissTime;
  }
}
