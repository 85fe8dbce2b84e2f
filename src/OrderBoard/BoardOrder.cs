/*
 * An order on the order board: its base order record with a delivery and a maturity component,
 * both started from the record.
 */
namespace Belsavel.OrderBoard
{
  public class BoardOrder : Order, IOrderMessage
  {
    OrderMessage IOrderMessage.BaseOrder { get { return BaseOrder; } }

    public BoardOrder ( OrderMessage baseOrder )
    {
      BaseOrder = baseOrder;
      GetComponent<OrderDeliveryComponent> ().orderDeliveryStartedTime = baseOrder.deliveryStartedTime;
      GetComponent<OrderMaturityComponent> ().maturityDuration = baseOrder.maturityDurationSeconds;
    }

    protected override void LoadComponents ()
    {
      AddComponent ( new OrderDeliveryComponent () );
      AddComponent ( new OrderMaturityComponent () );
    }
  }
}
