/*
 * Defines the change event for an order completed only in part. On top of the fields of the
 * full-completion event (slot, replacement ticket, loot drop ids and hash) it adds a favor amount.
 * Create it with the parameterless constructor, then call Initialize.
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
  /// <summary>
  /// Complete Partial Order ChangedEventMessage by adding ProtoMember number to Message Fields.
  /// </summary>

  [ProtoContract]
  [Serializable]
  public class OrderBoardCompletePartialOrderChangeEventMessage : ProtobufMessage, IChangeEvent
  {
    [ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
    public ChangeEventMessage ChangeEventMessage { get; private set; }

    [ProtoMember(2)]
    public int slotId;
    [ProtoMember(3)]
    public string nextTicketId;
    [ProtoMember(4)]
    public int favorAmount;
    [ProtoMember(5)]
    public IntToIntDictionaryMessage lootDropIds;
    [ProtoMember(6)]
    public string hash;

    public OrderBoardCompletePartialOrderChangeEventMessage() : base()
    {
      ChangeEventMessage = new ChangeEventMessage();
    }

    /// <summary>
    /// Keeps the ChangeEventMessage created by the constructor. The field numbers differ from the
    /// full-completion event (favorAmount is 4, lootDropIds 5, hash 6), so the two messages cannot
    /// be read as each other.
    /// </summary>
    public void Initialize ( int slotId, string nextTicketId, int favorAmount, Dictionary<int, int> lootDropIds, string hashString )
    {
      this.slotId = slotId;
      this.favorAmount = favorAmount;
      this.nextTicketId = nextTicketId;
      this.lootDropIds = new IntToIntDictionaryMessage ( lootDropIds );
      this.hash = hashString;
    }
  }
}
