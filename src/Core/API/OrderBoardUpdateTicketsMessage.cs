/*
 * Builds the API request that asks the server for the order-board ticket list. The request's vsdrf
 * field gets a fixed value, and when blocking is requested its ct field is set to "b".
 */
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.API
{
  [ProtoContract]
  public class OrderBoardUpdateTicketsMessage : ProtobufMessage, IAPIRequest
  {
    [ProtoMember(1, Name = "requestMessage", IsRequired = true)]
    public RequestMessage RequestMessage { get; set; }

    public OrderBoardUpdateTicketsMessage(bool blocking)
    {
      this.RequestMessage = new RequestMessage ( "getOrderBoardTicketList" );
      this.RequestMessage.vsdrf = "patch2";

      if (blocking)
      {
        this.RequestMessage.ct = "b";
      }
    }
  }
}
