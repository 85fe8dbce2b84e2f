/*
 * Four protobuf change events, for sending requests, sending gifts, accepting requests and
 * collecting and resending gifts. Each carries a required ChangeEventMessage at member 1 and, at
 * members 2 and 3, either two id lists or an id list and an item id. The parameterless constructor
 * leaves ChangeEventMessage null, so only the constructor with arguments builds an event whose
 * required member is set. Lists are stored as passed, so later changes the caller makes to them
 * show in the event.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Social.ChangeEvents {
  [ProtoContract]
  public class SendRequestChangeEventMessage : ProtobufMessage, IChangeEvent {
    /// <summary>
    /// Marked required with an explicit wire name; the private setter leaves the constructors as
    /// the only way code here sets it.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public List<string> toProfileIds;
    [ProtoMember(3)]
    public int requestItemId;

    public SendRequestChangeEventMessage() {}

    /// <summary>
    /// Chains to the empty constructor, then gives the event its own new ChangeEventMessage.
    /// </summary>
    public SendRequestChangeEventMessage(List<string> toProfileIds, int requestItemId) : this() {
      this.ChangeEventMessage = new ChangeEventMessage();
      this.toProfileIds = toProfileIds;
      this. requestItemId = requestItemId;
    }
  }

  [ProtoContract]
  public class SendGiftChangeEventMessage : ProtobufMessage, IChangeEvent {

    [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public List<string> toProfileIds;
    [ProtoMember(3)]
    public int giftItemId;

    public SendGiftChangeEventMessage() {
    }

    public SendGiftChangeEventMessage(List<string> toProfileIds, int giftItemId) : this() {
      this.ChangeEventMessage = new ChangeEventMessage();
      this.toProfileIds = toProfileIds;
      this.giftItemId = giftItemId;
    }
  }
  
  [ProtoContract]
  public class AcceptRequestChangeEventMessage : ProtobufMessage, IChangeEvent {

    [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public List<string> requestIds;
    
    [ProtoMember(3)]
    public List<string> profileIds;

    public AcceptRequestChangeEventMessage() {
    }

    /// <summary>
    /// The two lists are stored independently; nothing here checks that they match in length or
    /// order.
    /// </summary>
    public AcceptRequestChangeEventMessage(List<string> requestIds, List<string> profileIds) : this() {
      this.ChangeEventMessage = new ChangeEventMessage();
      this.requestIds = requestIds;
      this.profileIds = profileIds;
    }
  }

  [ProtoContract]
  public class CollectAndResendGiftChangeEventMessage : ProtobufMessage, IChangeEvent {

    [ProtoMember(1, IsRequired = true, Name = "changeEventMessage")]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public List<string> giftIds;
    
    [ProtoMember(3)]
    public List<string> profileIds;

    public CollectAndResendGiftChangeEventMessage() {
    }

    public CollectAndResendGiftChangeEventMessage(List<string> giftIds, List<string> profileIds) : this() {
      this.ChangeEventMessage = new ChangeEventMessage();
      this.giftIds = giftIds;
      this.profileIds = profileIds;
    }
  }
}
