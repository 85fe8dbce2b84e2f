/*
 * Base for parts attached to an Order; it only keeps a reference to the owning order, set by
 * SetupWithOrder.
 */
using Belsavel.Core;

namespace Belsavel.OrderBoard
{
  public class OrderComponent
  {
    protected Order _order;

    public OrderComponent()
    {
      
    }

    public void SetupWithOrder ( Order order )
    {
      _order = order;
    }
  }
}
