/*
 * Holds the board's order slots as a game-context model over a protobuf message with a single
 * slots array. Reads never return null, and AddSlot grows the array by one element each time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.OrderBoard
{
  [Serializable]
  [ProtoContract]
  public class OrderSlotListMessage : ProtobufMessage
  {
    [ProtoMember ( 1 )]
    public SingleOrderSlotMessage[] slots;
    
  }

  public class OrderSlotList : GameContextModel<OrderSlotListMessage, OrderSlotList>
  {
    public OrderSlotList() : base() { }

    /// <summary>
    /// When no slots are stored, returns a new empty array so callers can loop without a null
    /// check; that empty array is not stored back.
    /// </summary>
    public SingleOrderSlotMessage[] Slots
    {
      get
      {
        if ( Data.slots != null )
        {
          return Data.slots;
        }
        else
        {
          return new SingleOrderSlotMessage[0];
        }
      }
    }

    /// <summary>
    /// Copies the old array into a new one a single element longer and puts msg last. For example,
    /// with 2 slots the new array has length 3 and msg sits at index 2. Duplicates are not checked.
    /// </summary>
    public void AddSlot ( SingleOrderSlotMessage msg )
    {
      var slots = Data.slots;
      var len = slots != null ? slots.Length : 0;

      Data.slots = new SingleOrderSlotMessage[len + 1];
      if ( slots != null )
      {
        slots.CopyTo ( Data.slots, 0 );
      }
   
      Data.slots [ len ] = msg;
    }
  }

}
