/*
 * Protobuf messages describing one kind of request: the limits (maximum, cooldown in seconds, time
 * frame) and the history (request count and latest timestamp). AppRequestInfoMessage joins the
 * two, and its initializers make both parts non-null on a new object.
 */
using System;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social {
  [Serializable, ProtoContract]
  public class AppRequestLimitMessage : ProtobufMessage {
    [ProtoMember(1)]
    public int maxLimit;

    /// <summary>
    /// in seconds
    /// </summary>
    [ProtoMember(2)]
    public int cooldown;
    [ProtoMember(3)]
    public int timeFrame;
  }

  [Serializable, ProtoContract]
  public class AppRequestHistoryMessage : ProtobufMessage {
    [ProtoMember(1)]
    public int numOfRequests;
    [ProtoMember(2)]
    public long latestTimestamp;
  }

  [Serializable, ProtoContract]
  public class AppRequestInfoMessage : ProtobufMessage {
    [ProtoMember(1)]
    public AppRequestLimitMessage limits = new AppRequestLimitMessage();
    [ProtoMember(2)]
    public AppRequestHistoryMessage history = new AppRequestHistoryMessage();
  }
}
