/*
 * Defines the change event for discarding the ticket in a slot. It records the slot and the id of
 * the ticket that takes its place, and its constructor sets every field.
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
  public class OrderBoardDiscardTicketChangeEventMessage : ProtobufMessage, IChangeEvent
  {
    [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public int slotId;
    [ProtoMember(3)]
    public string nextTicketId;

    /// <summary>
    /// No parameterless constructor is declared, so every instance built in code gets its slot and
    /// next ticket at creation.
    /// </summary>
    public OrderBoardDiscardTicketChangeEventMessage ( int slotId, string nextTicketId ) : base()
    {
      ChangeEventMessage = new ChangeEventMessage();
      this.slotId = slotId;
      this.nextTicketId = nextTicketId;
    }
  }
}
//EOF
