/*
 * An order component holding how long an order takes to mature after delivery starts.
 */
using Belsavel.Core;

namespace Belsavel.OrderBoard
{
  public class OrderMaturityComponent : OrderComponent
  {
    public int maturityDuration = 0;

    public OrderMaturityComponent() : base() 
    { 
    }
  }
}
