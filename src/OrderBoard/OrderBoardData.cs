/*
 * Declares the protobuf shapes of order-board data. An item requirement holds its item, fulfilled
 * and required counts, and a reward holds coins, experience and favor. A slot holds requirements,
 * rewards, a name, and start and ready times. A ticket holds an id, requirements, rewards and a
 * name. Slots and tickets reuse the same requirement and reward messages.
 */
using System;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.OrderBoard
{
  [Serializable]
  [ProtoContract]
  public class SingleOrderItemRequirementMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    [S8ServerDefaultValue ( 0 )]
    public int itemId;

    [ProtoMember(2)]
    [S8ServerDefaultValue ( 0 )]
    public int fulfilledCount;

    [ProtoMember(3)]
    [S8ServerDefaultValue ( 0 )]
    public int requiredCount;
  }

  [Serializable]
  [ProtoContract]
  public class SingleOrderRewardMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    [S8ServerDefaultValue ( 0 )]
    public int coinCount;

    [ProtoMember(2)]
    [S8ServerDefaultValue ( 0 )]
    public int expCount;

    [ProtoMember(3)]
    [S8ServerDefaultValue ( 0 )]
    public int favorCount;
  }

  [Serializable]
  [ProtoContract]
  public class SingleOrderSlotMessage : ProtobufMessage
  {
    /// <summary>
    /// id is the only member marked IsRequired, so protobuf-net always writes it, even when it is
    /// zero.
    /// </summary>
    [ProtoMember(1, IsRequired = true)]
    public int id;

    [ProtoMember(2)]
    public SingleOrderItemRequirementMessage[] ticketInfos;

    [ProtoMember(3)]
    public SingleOrderRewardMessage rewards;

    /// <summary>
    /// Times are stored as long, matching the long timestamps used for order times elsewhere.
    /// </summary>
    [ProtoMember(4)]
    public long readyTime;

    [ProtoMember(5)]
    public string name;

    [ProtoMember(6)]
    public long startTime;
  }

  [Serializable]
  [ProtoContract]
  public class SingleOrderTicketMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public string id;

    [ProtoMember(2)]
    public SingleOrderItemRequirementMessage[] itemRequirements;

    [ProtoMember(3)]
    public SingleOrderRewardMessage rewards;

    [ProtoMember(4)]
    public string name;
  }
}
