/*
 * Holds the queue of order tickets as a game-context model over a protobuf message with a ticket
 * list and minimum and maximum counts. Tickets are consumed from the front: PeekTopTicket reads
 * the first id and PopTopTicket removes and returns the first entry. Both yield null when the list
 * is null or empty.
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
  public class OrderTicketListMessage : ProtobufMessage
  {
    [ProtoMember ( 1 )]
    public List<SingleOrderTicketMessage> tickets;
    [ProtoMember ( 2 )]
    public int minTickets;
    [ProtoMember ( 3 )]
    public int maxTickets;
  }

  public class OrderTicketList : GameContextModel<OrderTicketListMessage, OrderTicketList>
  {
    public OrderTicketList() : base() {}

    /// <summary>
    /// Linear search that returns the first ticket whose id matches, or null; it expects the list
    /// to be non-null.
    /// </summary>
    private SingleOrderTicketMessage LoadById ( string id )
    {
      foreach ( var ticketInfo in Data.tickets )
      {
        if ( id == ticketInfo.id )
        {
          return ticketInfo;
        }
      }

      return null;
    }

    /// <summary>
    /// Creates and stores an empty list on first call, so changes made to the returned list change
    /// the model.
    /// </summary>
    public List<SingleOrderTicketMessage> GetTickets()
    {
      if (Data.tickets == null)
      {
        Data.tickets = new List<SingleOrderTicketMessage>();
      }

      return Data.tickets;
    }

    public bool HasTickets()
    {
      return Data.tickets != null && Data.tickets.Count > 0;
    }

    public string PeekTopTicket()
    {
      return HasTickets()
          ? Data.tickets[ 0 ].id
          : null;
    }

    /// <summary>
    /// Removing index 0 shifts every later ticket down one place, so the next call returns what was
    /// second.
    /// </summary>
    public SingleOrderTicketMessage PopTopTicket()
    {
      if ( !HasTickets () )
      {
        return null;
      }
      var ticket = Data.tickets [ 0 ];
      Data.tickets.RemoveAt ( 0 );
      return ticket;
    }

    public int MinTickets
    {
      get
      {
        return Data.minTickets;
      }
    }
  }
}
