/*
 * An item of the app's catalogue: the shared item record, the boost it carries and what using it
 * adds (moves, energy); AppItemList is the catalogue by item id.
 */
using System;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.Game
{
    [ProtoContract]
    [Serializable]
    public class AppItemMessage : ProtobufMessage
    {
        [ProtoMember(1)] public ItemMessage baseItem;
        [ProtoMember(2)] public BonusType bonusType;
        [ProtoMember(3)] public float bonusAmount;
    }

    public class AppItemList : GameContextModel<ItemDictionaryMessage, AppItemList>
    {
        /// <summary>Null for an unknown item id.</summary>
        public AppItemMessage LoadById(int itemId)
        {
            object item;
            return Data.data.TryGetValue(itemId, out item) ? item as AppItemMessage : null;
        }
    }
}
