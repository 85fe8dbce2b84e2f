/*
 * An order component that records when delivery began; zero or less means it has not started.
 */
using Belsavel.Core;

namespace Belsavel.OrderBoard
{
  public class OrderDeliveryComponent : OrderComponent
  {
    public long orderDeliveryStartedTime = 0;

    public OrderDeliveryComponent() : base() 
    { 
    }

    public bool HasOrderDeliveryStartedTime()
    {
      return orderDeliveryStartedTime > 0;
    }
  }
}
