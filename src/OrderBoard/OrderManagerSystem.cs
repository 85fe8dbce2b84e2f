/*
 * Base for manager-wide plug-ins. SetupWithOrderManager stores the manager before calling
 * SetupCallbacks, so subclasses can register checks and hooks against it.
 */
using System;

namespace Belsavel.OrderBoard
{
  public class OrderManagerSystem
  {
    protected IOrderManager _orderManager;

    public OrderManagerSystem()
    {
      
    }

    public void SetupWithOrderManager ( IOrderManager orderManager )
    {
      _orderManager = orderManager;

      SetupCallbacks ();
    }

    protected virtual void SetupCallbacks () {}

    /// <summary>
    /// Returns true for an empty type list and stops at the first type the order lacks.
    /// </summary>
    protected bool CheckIfComponentsExistInOrder ( Order order, params Type[] types )
    {
      for ( int i = 0; i < types.Length; i++ )
      {
        var type = types [ i ];

        if ( !order.HasComponent ( type ) )
        {
          return false;
        }
      }

      return true;
    }
  }
}
