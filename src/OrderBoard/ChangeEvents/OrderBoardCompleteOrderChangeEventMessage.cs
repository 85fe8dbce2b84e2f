/*
 * Defines the change event sent when an order in a board slot is completed. It carries the slot,
 * the ticket that replaces it, the loot drop ids and a hash as protobuf fields. A caller builds it
 * with the parameterless constructor and then fills it through Initialize.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
  [ProtoContract]
  [Serializable]
  public class OrderBoardCompleteOrderChangeEventMessage : ProtobufMessage, IChangeEvent
  {
    [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public int slotId;
    [ProtoMember(3)]
    public string nextTicketId;
    [ProtoMember(4)]
    public IntToIntDictionaryMessage lootDropIds;
    [ProtoMember(5)]
    public string hash;

    public OrderBoardCompleteOrderChangeEventMessage() : base()
    {
      ChangeEventMessage = new ChangeEventMessage();
    }

    /// <summary>
    /// Wraps the plain dictionary in an IntToIntDictionaryMessage, the type of field 4, and
    /// replaces the ChangeEventMessage made by the constructor with a fresh one.
    /// </summary>
    public void Initialize ( int slotId, string nextTicketId, Dictionary<int, int> lootDropIds, string hash )
    {
      ChangeEventMessage = new ChangeEventMessage();
      this.slotId = slotId;
      this.nextTicketId = nextTicketId;
      this.lootDropIds = new IntToIntDictionaryMessage ( lootDropIds );
      this.hash = hash;
    }
  }
}
