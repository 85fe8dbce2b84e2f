/*
 * A manager system that ties order completion to a maturity period starting at delivery. When
 * linked to a manager it adds two callbacks. The completion check passes only once the delivery
 * start time plus the maturity duration has been reached. The delivery hook stamps the delivery
 * start time on the order's delivery component. It also lets a player pay to clear the remaining
 * maturity. Orders lacking either component fail both the completion check and the speed-up.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Currency;

namespace Belsavel.OrderBoard
{
  public class OrderManagerDeliverySystem : OrderManagerSystem
  {
    public OrderManagerDeliverySystem() : base() { }

    /// <summary>
    /// One timestamp serves both the check and the change.
    /// </summary>
    public bool TryToFertilizeMaturityOnOrder( Order order )
    {
      long time = TimeUtils.Now;

      if (!CanFertilizeMaturityOnOrder( order, time ))
      {
        return false;
      }

      FertilizeMaturityOnOrder ( order, time );

      return true;
    }

    protected bool CanFertilizeMaturityOnOrder( Order order, long time )
    {
      if (!CheckIfComponentsExistInOrder ( order, typeof (OrderDeliveryComponent), typeof (OrderMaturityComponent) ))
      {
        return false;
      }

      OrderDeliveryComponent orderDeliveryComponent = order.GetComponent<OrderDeliveryComponent> ();
      OrderMaturityComponent orderMaturityComponent = order.GetComponent<OrderMaturityComponent> ();

      if (!orderDeliveryComponent.HasOrderDeliveryStartedTime ())
      {
        return false;
      }

      // For example, delivery started at 500 with maturity 120 gives 620. Speeding up is refused
      // after 620, while completion is allowed from 620 on.
      long maturityTime = orderDeliveryComponent.orderDeliveryStartedTime + orderMaturityComponent.maturityDuration;

      if (time > maturityTime)
      {
        return false;
      }

      int favorCost = GetMaturityFertilizeCost ( order, time );

      // A negative cost is refused before affordability is asked.
      if ( favorCost < 0 )
      {
        return false;
      }

      if (!CurrencyManager.Instance.CheckIfUserCanAfford ( favorCost, CurrencyType.FAVORPOINTS ))
      {
        return false;
      }

      return true;
    }

    protected void FertilizeMaturityOnOrder(Order order, long time)
    {
      int favorCost = GetMaturityFertilizeCost ( order, time  );
      CurrencyManager.Instance.SpendCurrency ( favorCost, CurrencyType.FAVORPOINTS );

      OrderMaturityComponent orderMaturityComponent = order.GetComponent<OrderMaturityComponent> ();
      // A zero duration makes the maturity time equal the delivery start, so the completion check
      // passes at once.
      orderMaturityComponent.maturityDuration = 0;
    }

    protected int GetMaturityFertilizeCost (Order order, long time)
    {
      return 0;
    }

    protected override void SetupCallbacks ()
    {
      // Registered once, when the manager links this system during its Awake.
      _orderManager.CanCompleteOrderChecks.Add ( CanCompleteOrderCheck );
      _orderManager.DeliverOrderHooks += DeliverOrderHook;
    }

    protected bool CanCompleteOrderCheck ( Order order, long time )
    {
      if (!CheckIfComponentsExistInOrder ( order, typeof (OrderDeliveryComponent), typeof (OrderMaturityComponent) ))
      {
        return false;
      }

      OrderDeliveryComponent orderDeliveryComponent = order.GetComponent<OrderDeliveryComponent> ();
      OrderMaturityComponent orderMaturityComponent = order.GetComponent<OrderMaturityComponent> ();

      if (!orderDeliveryComponent.HasOrderDeliveryStartedTime ())
      {
        return false;
      }

      long maturityTime = orderDeliveryComponent.orderDeliveryStartedTime + orderMaturityComponent.maturityDuration;

      if (time < maturityTime)
      {
        return false;
      }

      return true;
    }

    protected void DeliverOrderHook ( Order order, long time )
    { 
      // Orders without a delivery component are left unchanged.
      var orderDeliveryComponent = order.GetComponent<OrderDeliveryComponent> ();
      if ( orderDeliveryComponent != null )
      {
        orderDeliveryComponent.orderDeliveryStartedTime = time;
      }
    }
  }
}
