/*
 * Base for order managers that keep a user's orders in a protobuf model: active orders grouped by
 * board and keyed by hash, plus a list of buffered orders waiting to be activated. On Awake the
 * subclass loads its systems, and each system is then linked to the manager so it can add
 * completion checks and delivery hooks. Check methods decide whether an order can be delivered,
 * completed, sped up or finished by buying items. The matching action methods repeat the check,
 * change storage or currency, then call the caller's callback; completing, discarding, speeding up
 * and buying items also queue their change event, with the board id as the slot. Completing an
 * order activates a buffered order and removes the completed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Events;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.OrderBoard.ChangeEvents;
using Belsavel.Cellshock.CellTest;
using Belsavel.Currency;
using Belsavel.CellBoard;
using Belsavel.Items;
using Belsavel.Cellshock.CellBoard.Actions;
using Belsavel.Cellshock;

namespace Belsavel.OrderBoard
{
  /// <summary>
  /// A completion check receives an order and the current time; any single check returning false
  /// blocks completion.
  /// </summary>
  public delegate bool CanCompleteOrderCheck ( Order order, long time );
  /// <summary>
  /// Delivery hooks run after the required items have been taken out of storage.
  /// </summary>
  public delegate void DeliverOrderHook ( Order order, long time );

  public interface IOrderManager
  {
    List<CanCompleteOrderCheck> CanCompleteOrderChecks { get; }
    event DeliverOrderHook DeliverOrderHooks;
  }  

  /// <summary>
  /// Maps an order hash to the order object for one board.
  /// </summary>
  [Serializable]
  [ProtoContractTemplate(true)]
  public class ActiveOrdersDictionaryMessage : ProtobufDictionary<string, object>
  {}

  /// <summary>
  /// Maps a board id to that board's active orders.
  /// </summary>
  [Serializable]
  [ProtoContractTemplate]
  public class UserActiveOrdersPerBoardDictionaryMessage : ProtobufDictionary<int, ActiveOrdersDictionaryMessage>
  {}

  public abstract class OrderManager<T, S> : GameContextModel<UserOrdersMessage, S>, IOrderManager where T : IOrderMessage where S : MonoBehaviour
  {
    /// <summary>
    /// Filled by systems during setup; CanCompleteOrder runs the checks in insertion order.
    /// </summary>
    private List<CanCompleteOrderCheck> _canCompleteOrderChecks = new List<CanCompleteOrderCheck>();
    private Dictionary<Type, OrderManagerSystem> _systems = new Dictionary<Type, OrderManagerSystem>();

    protected abstract int GetBaseFertilizeCostToSpeedUpCooldown ();
    protected abstract int GetPartialCompleteFavorCost ( IOrderMessage order );

    protected abstract void LoadSystems ();

    public List<CanCompleteOrderCheck> CanCompleteOrderChecks
    {
      get
      {
        return _canCompleteOrderChecks;
      }
    }

    public UserOrdersMessage UserOrders { get { return Data; } }

    /// <summary>
    /// All systems are loaded before any is set up, so each system's SetupCallbacks runs with every
    /// system already registered.
    /// </summary>
    private void Awake()
    {
      LoadSystems ();
      InitializeSystems ();
    }

    /// <summary>
    /// Starts with an empty delegate so the event can be raised without a null check even when no
    /// system has subscribed.
    /// </summary>
    public event DeliverOrderHook DeliverOrderHooks = delegate{};

    //------------------------------------ Order Management ------------------------------------//

    public T GetActiveOrder ( string hash )
    {
      // The hash alone does not name the board, so every board is searched and the first match is
      // returned. An empty hash or a missing model yields default(T). The stored object is cast to
      // T, so an entry of another type throws.
      if ( Data == null || Data.activeOrdersPerBoard == null || Data.activeOrdersPerBoard.data == null || string.IsNullOrEmpty ( hash ) )
      {
        return default(T);
      }

      foreach( var activeOrders in Data.activeOrdersPerBoard.data.Values )
      {
        object activeOrder;
        if ( activeOrders != null && activeOrders.data != null )
        {
          if (activeOrders.data.TryGetValue ( hash, out activeOrder ))
          {
            return (T) activeOrder;
          }
        }
      }

      return default(T);
    }

    /// <summary>
    /// Removes only the first match found across boards and then returns; an empty hash or a
    /// missing model leaves everything unchanged.
    /// </summary>
    public void DeleteActiveOrder ( string hash )
    {
      if ( Data == null || Data.activeOrdersPerBoard == null || Data.activeOrdersPerBoard.data == null || string.IsNullOrEmpty ( hash ) )
      {
        return;
      }

      foreach( var activeOrders in Data.activeOrdersPerBoard.data.Values )
      {
        if ( activeOrders != null && activeOrders.data != null )
        {
          if (activeOrders.data.ContainsKey ( hash ))
          {
            activeOrders.data.Remove ( hash );
            return;
          }
        }
      }
    }

    /// <summary>
    /// Returns null both when the model is missing and when the board has no entry.
    /// </summary>
    protected ActiveOrdersDictionaryMessage GetActiveOrdersForBoard( int boardId )
    {
      if ( Data == null || Data.activeOrdersPerBoard == null || Data.activeOrdersPerBoard.data == null )
      {
        return null;
      }

      ActiveOrdersDictionaryMessage result = null;
      if (Data.activeOrdersPerBoard.data.TryGetValue ( boardId, out result ))
      {
        return result;
      }

      return null;
    }

    /// <summary>
    /// Linear scan of the buffer comparing BaseOrder.hash. Every entry visited is cast to T, so the
    /// list is expected to hold only T values.
    /// </summary>
    public T GetBufferedOrder ( string hash )
    {
      if ( Data == null || Data.bufferedOrders == null )
      {
        return default(T);
      }

      for( int i = 0; i < Data.bufferedOrders.BufferedOrders.Count; i++ )
      {
        var order = (T)Data.bufferedOrders.BufferedOrders[ i ];

        if (order.BaseOrder.hash == hash)
        {
          return order;
        }
      }

      return default(T);
    }

    //------------------------------------ Checks ------------------------------------//

    public virtual bool CanCompleteOrder ( IOrderMessage order, long time )
    {
      if ( order == null )
      {
        return false;
      }

      // Checks run in the order systems added them and stop at the first false; with no checks
      // registered, any non-null order passes.
      for ( int i = 0; i < CanCompleteOrderChecks.Count; i++ )
      {
        bool result = CanCompleteOrderChecks [ i ] ( order as Order, time );
        if ( !result )
        {
          return false;
        }
      }

      return true;
    }

    public virtual bool CanDeliverOrder ( IOrderMessage order, long time )
    {
      if ( order == null )
      {
        return false;
      }

      // The cooldown must be over. For example, with assignedTime 1000 and a 300-second cooldown,
      // delivery is refused until time reaches 1300.
      if ( order.BaseOrder.assignedTime + order.BaseOrder.cooldownDurationSeconds > time )
      {
        return false;
      }

      // BoardStorageManager.HasItem must accept every requirement; one failure fails the whole
      // check.
      for ( int i = 0; i < order.BaseOrder.ItemRequirements.Length; i++ )
      {
        ItemQuantityMessage itemQuantity = order.BaseOrder.ItemRequirements[ i ];

        if ( !BoardStorageManager.Instance.HasItem ( itemQuantity ) )
        {
          return false;
        }
      }

      return true;
    }
    
    public virtual bool CanFertilizeCooldownOnOrder ( IOrderMessage order, long? time )
    {
      if ( order == null )
      {
        return false;
      }

      // A null time means now.
      if (time == null)
      {
        time = TimeUtils.Now;
      }

      // cooldown already over
      if ( time != null && order.BaseOrder.assignedTime + order.BaseOrder.cooldownDurationSeconds < time.Value )
      {
        return false;
      }

      // When the cooldown ends exactly at time, the check above does not reject, and the cost is
      // priced with zero seconds remaining.
      int favorCost = GetFavorCostToSpeedUpCooldownOnOrder ( order, time  );

      // A zero cost passes without asking the currency manager.
      return favorCost == 0 || CurrencyManager.Instance.CheckIfUserCanAfford ( favorCost, CurrencyType.FAVORPOINTS );
    }

    public virtual bool CanBuyMissingItemsForOrder ( IOrderMessage order )
    {
      if ( order == null )
      {
        return false;
      }

      // Buying missing items is only offered once the cooldown has ended, judged against the
      // current time.
      if ( order.BaseOrder.assignedTime + order.BaseOrder.cooldownDurationSeconds > TimeUtils.Now )
      {
        return false;
      }

      int favorCost = GetPartialCompleteFavorCost ( order );

      return favorCost == 0 || CurrencyManager.Instance.CheckIfUserCanAfford ( favorCost, CurrencyType.FAVORPOINTS );
    }

    //------------------------------------ Actions ------------------------------------//

    protected bool DeliverOrder ( IOrderMessage order, System.Action callback )
    {
      // One timestamp serves both the check and the hooks, so both see the same moment.
      long time = TimeUtils.Now;

      if ( !CanDeliverOrder ( order, time ) )
      {
        return false;
      }

      // Removal starts only after the check has passed for every requirement.
      for ( int i = 0; i < order.BaseOrder.ItemRequirements.Length; i++)
      {
        ItemQuantityMessage itemQuantity = order.BaseOrder.ItemRequirements[ i ];

        BoardStorageManager.Instance.UnstoreItem ( itemQuantity );
      }
      
      // Hooks run after the items are removed and before the callback.
      DeliverOrderHooks ( order as Order, time );

      if (callback != null)
      {
        callback ();
      }

      return true;
    }

    protected bool CompleteOrder ( IOrderMessage order, string nextOrderHash, bool shouldDiscard, System.Action<IOrderMessage> callback )
    {
      long time = TimeUtils.Now;

      // A discard skips the completion checks.
      if ( !CanCompleteOrder ( order, time ) && !shouldDiscard )
      {
        return false;
      }

      // Discarded orders give no rewards.
      if ( !shouldDiscard )
      {
        for ( int i = 0; i < order.BaseOrder.ItemRewards.Length; i++)
        {
          ItemQuantityMessage itemQuantity = order.BaseOrder.ItemRewards[ i ];

          BoardStorageManager.Instance.StoreBoardItem ( itemQuantity );
        }
        var completeMessage = new OrderBoardCompleteOrderChangeEventMessage ();
        completeMessage.Initialize ( SharedBoard.Instance.BoardId, nextOrderHash, new Dictionary<int, int> (), order.BaseOrder.hash );
        ChangeEventController.Instance.AddChangeEvent ( completeMessage );
      }
      else
      {
        ChangeEventController.Instance.AddChangeEvent ( new OrderBoardDiscardTicketChangeEventMessage ( SharedBoard.Instance.BoardId, nextOrderHash ) );
      }
      
      // The next order is taken from the buffer even when discarding. A hash that matches nothing
      // yields null; then no order is activated and the callback receives null.
      IOrderMessage nextOrderMessage = GetBufferedOrder ( nextOrderHash );

      if (nextOrderMessage != null)
      {
        SetOrderActive ( nextOrderMessage );
      }

      if (callback != null)
      {
        callback ( nextOrderMessage );
      }

      // The completed order is removed last, after the callback, so the callback can still find it
      // among the active orders.
      if (order != null)
      {
        DeleteActiveOrder ( order.BaseOrder.hash );
      }

      return true;
    }

    protected bool FertilizeCooldownOnOrder ( IOrderMessage order, long? time, System.Action<int> callback )
    {
      if ( !CanFertilizeCooldownOnOrder ( order, time ) )
      {
        return false;
      }

      // Priced again here because the check only returns a bool.
      int favorCost = GetFavorCostToSpeedUpCooldownOnOrder ( order, time  );

      CurrencyManager.Instance.SpendCurrency ( favorCost, CurrencyType.FAVORPOINTS );
      ChangeEventController.Instance.AddChangeEvent ( new SpeedUpOrderBoardCooldownChangeEventMessage ( SharedBoard.Instance.BoardId, favorCost ) );
      // With a zero cooldown, assignedTime alone is the ready time, so CanDeliverOrder passes at
      // once.
      order.BaseOrder.cooldownDurationSeconds = 0;

      if (callback != null)
      {
        callback ( favorCost );
      }

      return true;
    }

    protected bool BuyMissingItemsForOrder ( IOrderMessage order, System.Action<int> callback )
    {
      if ( !CanBuyMissingItemsForOrder ( order ) )
      {
        return false;
      }

      // The full cost is spent before any item is added.
      int favorCost = GetPartialCompleteFavorCost ( order );

      CurrencyManager.Instance.SpendCurrency ( favorCost, CurrencyType.FAVORPOINTS );
      // No next order is known here, so the partial completion names none.
      var partialMessage = new OrderBoardCompletePartialOrderChangeEventMessage ();
      partialMessage.Initialize ( SharedBoard.Instance.BoardId, null, favorCost, new Dictionary<int, int> (), order.BaseOrder.hash );
      ChangeEventController.Instance.AddChangeEvent ( partialMessage );

      for ( int i = 0; i < order.BaseOrder.ItemRequirements.Length; i++)
      {
        ItemQuantityMessage itemQuantity = order.BaseOrder.ItemRequirements[ i ];

        // Only the shortfall is stored. A requirement of 5 with 3 in storage adds 2; with 7 in
        // storage, Math.Max keeps the shortfall at 0 and nothing is added.
        int numberMissing = System.Math.Max ( 0, itemQuantity.quantity - BoardStorageManager.Instance.GetNumberInStorage ( itemQuantity.itemId ) );
        if ( numberMissing > 0 )
        { 
          BoardStorageManager.Instance.StoreBoardItem ( itemQuantity.itemId, numberMissing, false, true );
        }
      }      
      
      if (callback != null)
      {
        callback ( favorCost );
      }

      return true;
    }
    /// <summary>
    /// Stamps assignedTime with now, so the order's cooldown starts at activation. The order is
    /// filed under SharedBoard.Instance.BoardId.
    /// </summary>
    protected void SetOrderActive ( IOrderMessage order )
    {
      order.BaseOrder.assignedTime = TimeUtils.Now;

      if (Data.activeOrdersPerBoard == null)
      {
        Data.activeOrdersPerBoard = new UserActiveOrdersPerBoardDictionaryMessage ();
      }

      // Creates the board's dictionary on first use.
      if (!Data.activeOrdersPerBoard.data.ContainsKey ( SharedBoard.Instance.BoardId ))
      {
        Data.activeOrdersPerBoard.data.Add ( SharedBoard.Instance.BoardId, new ActiveOrdersDictionaryMessage() );
      }

      ActiveOrdersDictionaryMessage activeOrders = Data.activeOrdersPerBoard.data[ SharedBoard.Instance.BoardId ];

      // Dictionary.Add throws if the hash is already active on this board.
      activeOrders.data.Add ( order.BaseOrder.hash, order );

      // The order is then taken out of the buffer; List.Remove matches by Equals and does nothing
      // if the order is not there.
      Data.bufferedOrders.BufferedOrders.Remove ( order );
    }

   /// <summary>
   /// Prices the speed-up from the seconds left. For example, an order assigned at 1000 with a
   /// 600-second cooldown has 400 seconds remaining at time 1200. ProratedFertilizeCost receives
   /// that 400 together with the full 600 and the subclass's base cost.
   /// </summary>
   protected virtual int GetFavorCostToSpeedUpCooldownOnOrder ( IOrderMessage order, long? time )
    {
      if (time == null)
      {
        time = TimeUtils.Now;
      }

      long secondsRemaining = order.BaseOrder.assignedTime + order.BaseOrder.cooldownDurationSeconds - time.Value;
      return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost ( order.BaseOrder.cooldownDurationSeconds, GetBaseFertilizeCostToSpeedUpCooldown (), (int) secondsRemaining, 1 );
    }

    //----------------------------------------------------------------------//

    public Sys GetSystem<Sys> () where Sys: OrderManagerSystem
    {
      // Exact-type lookup; returns null when that system was not added.
      return _systems.GetValueOrDefault ( typeof ( Sys ) ) as Sys;
    }

    public bool HasSystem( System.Type t )
    {
      return _systems.ContainsKey ( t );
    }

    public bool HasSystem<Sys> () where Sys: OrderManagerSystem
    {
      return HasSystem ( typeof (Sys) );
    }

    /// <summary>
    /// Passes the manager to each system, which lets each one register its checks and hooks.
    /// </summary>
    private void InitializeSystems()
    {
      foreach ( var system in GetAllSystems() )
      {
        system.SetupWithOrderManager ( this );
      }
    }

    /// <summary>
    /// Adding a second system of the same type replaces the first.
    /// </summary>
    protected void AddSystem( OrderManagerSystem system )
    {
      _systems [ system.GetType () ] = system;
    }

    protected OrderManagerSystem[] GetAllSystems()
    {
      return _systems.Values.ToArray ();
    }
  }
}
