/*
 * An order as the order manager stores it: its base order record.
 */
namespace Belsavel.OrderBoard
{
  public interface IOrderMessage
  {
    OrderMessage BaseOrder { get; }
  }
}
