/*
 * Defines the change event for paying favor points to end a slot's cooldown early. It holds the
 * slot id and the cost, and the constructor sets both and creates the ChangeEventMessage.
 */
using System;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
  [ProtoContract]
  [Serializable]
  public class SpeedUpOrderBoardCooldownChangeEventMessage : ProtobufMessage, IChangeEvent
  {
    [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public int slotId;
    [ProtoMember(3)]
    public int favorCost;

    public SpeedUpOrderBoardCooldownChangeEventMessage ( int slotId, int favorCost ) : base()
    {
      ChangeEventMessage = new ChangeEventMessage();
      this.slotId = slotId;
      this.favorCost = favorCost;
    }
  }
}
//EOF
