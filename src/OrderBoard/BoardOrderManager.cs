/*
 * The order board's order manager: orders deliver, mature and complete through the delivery
 * system. Speeding up a cooldown is priced from baseFertilizeCostToSpeedUpCooldown, and buying the
 * missing items of an order costs favorCostPerMissingItem favor for each item short (settings).
 */
using System;
using Belsavel.CellBoard;

namespace Belsavel.OrderBoard
{
  public class BoardOrderManager : OrderManager<BoardOrder, BoardOrderManager>
  {
    public int baseFertilizeCostToSpeedUpCooldown;
    public int favorCostPerMissingItem;

    protected override void LoadSystems ()
    {
      AddSystem ( new OrderManagerDeliverySystem () );
    }

    protected override int GetBaseFertilizeCostToSpeedUpCooldown ()
    {
      return baseFertilizeCostToSpeedUpCooldown;
    }

    protected override int GetPartialCompleteFavorCost ( IOrderMessage order )
    {
      int missing = 0;
      foreach ( var itemQuantity in order.BaseOrder.ItemRequirements )
      {
        missing += Math.Max ( 0, itemQuantity.quantity - BoardStorageManager.Instance.GetNumberInStorage ( itemQuantity.itemId ) );
      }
      return missing * favorCostPerMissingItem;
    }

    public bool Deliver ( string hash, Action callback )
    {
      return DeliverOrder ( GetActiveOrder ( hash ), callback );
    }

    /// <summary>Completes the order, or discards it without rewards, and activates the buffered order nextOrderHash.</summary>
    public bool Complete ( string hash, string nextOrderHash, bool discard, Action<IOrderMessage> callback )
    {
      return CompleteOrder ( GetActiveOrder ( hash ), nextOrderHash, discard, callback );
    }

    public bool FertilizeCooldown ( string hash, Action<int> callback )
    {
      return FertilizeCooldownOnOrder ( GetActiveOrder ( hash ), null, callback );
    }

    public bool BuyMissingItems ( string hash, Action<int> callback )
    {
      return BuyMissingItemsForOrder ( GetActiveOrder ( hash ), callback );
    }
  }
}
