/*
 * Base for orders made of components keyed by their runtime type. The constructor runs
 * LoadComponents and then passes the order to every component stored so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Belsavel.Core;
using Belsavel.Items;

namespace Belsavel.OrderBoard
{
  public abstract class Order
  {
    public OrderMessage BaseOrder;
    private Dictionary<Type, OrderComponent> _components = new Dictionary<Type, OrderComponent>();

    /// <summary>
    /// LoadComponents is called before the subclass constructor body runs, so it cannot rely on
    /// state set there.
    /// </summary>
    public Order()
    {
      LoadComponents();
      InitializeComponents();
    }

    /// <summary>
    /// Lookup uses typeof(T) exactly, so a component stored as a subclass is not found under its
    /// base type; returns null when absent.
    /// </summary>
    public T GetComponent<T> () where T : class
    {
      return _components.GetValueOrDefault ( typeof ( T ) ) as T;
    }

    public bool HasComponent( Type t )
    {
      return _components.ContainsKey ( t );
    }

    public bool HasComponent<T> ()
    {
      return HasComponent ( typeof (T) );
    }

    private void InitializeComponents()
    {
      foreach ( var component in GetAllComponents() )
      {
        component.SetupWithOrder ( this );
      }
    }

    /// <summary>
    /// A second component of the same runtime type replaces the first.
    /// </summary>
    protected void AddComponent( OrderComponent component )
    {
      _components [ component.GetType () ] = component;
    }

    protected OrderComponent[] GetAllComponents()
    {
      return _components.Values.ToArray ();
    }

    protected abstract void LoadComponents ();
  }
}
