/*
 * Declares the stored order data. The per-user root holds active orders by board and the buffered
 * orders. The base order record holds its hash, requirements, rewards, cooldown and maturity
 * lengths, and timestamps. The last type is the buffer list itself. The requirement, reward and
 * buffer accessors replace a null field with an empty collection and keep it, so callers never get
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.OrderBoard
{
  [Serializable]
  [ProtoContract]
  public class UserOrdersMessage : ProtobufMessage
  {
    [ProtoMember(1)]
    public UserActiveOrdersPerBoardDictionaryMessage activeOrdersPerBoard;
    [ProtoMember(2)]
    public UserBufferedOrdersMessage bufferedOrders;
  }

  [Serializable]
  [ProtoContract]
  public class OrderMessage : ProtobufMessage
  {
    [ProtoMember(1, IsRequired = true)]
    public string hash;

    [ProtoMember(2)]
    public string nameLocalizationKey;

    /// <summary>
    /// The backing arrays carry a leading underscore but serialize under the names itemRequirements
    /// and itemRewards.
    /// </summary>
    [ProtoMember(3, Name = "itemRequirements")]
    public ItemQuantityMessage [] _itemRequirements;

    [ProtoMember(4, Name = "itemRewards")]
    public ItemQuantityMessage [] _itemRewards;

    [ProtoMember(5)]
    public int cooldownDurationSeconds;

    [ProtoMember(6)]
    public int maturityDurationSeconds;

    [ProtoMember(7)]
    public long assignedTime;

    [ProtoMember(8)]
    public long deliveryStartedTime;

    public OrderMessage()
    {
    }

    /// <summary>
    /// Copies the lists into arrays; passing a null list throws.
    /// </summary>
    public OrderMessage( string hash, List<ItemQuantityMessage> itemRequirements, List<ItemQuantityMessage> itemRewards )
    {
      this.hash = hash;
      _itemRequirements = itemRequirements.ToArray();
      _itemRewards = itemRewards.ToArray();
    }

    public ItemQuantityMessage [] ItemRequirements
    {
      get
      { 
        if ( _itemRequirements == null )
        {
          _itemRequirements = new ItemQuantityMessage[ 0 ];
        }
        return _itemRequirements;
      }
    }

    public ItemQuantityMessage [] ItemRewards
    {
      get
      { 
        if ( _itemRewards == null )
        {
          _itemRewards = new ItemQuantityMessage[ 0 ];
        }
        return _itemRewards;
      }
    }
  }

  [Serializable]
  [ProtoContract]
  public class UserBufferedOrdersMessage : ProtobufMessage
  {
    /// <summary>
    /// DynamicType makes protobuf-net record each element's concrete type, so the list can hold
    /// different order message types.
    /// </summary>
    [ProtoMember(1, DynamicType = true, Name = "bufferedOrders")]
    public List<object> _bufferedOrders;

    public List<object> BufferedOrders
    {
      get
      {
        if (_bufferedOrders == null)
        {
          _bufferedOrders = new List<object>();
        }

        return _bufferedOrders;
      }
    }
  }
}
