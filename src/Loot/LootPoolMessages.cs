/*
 * Protobuf contract for a loot pool, identified by dropKey and referencing drops by id, with its
 * list container.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
    [Serializable]
    [ProtoContract]
    public class LootPoolMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string dropKey;

        [ProtoMember(2, DynamicType = true), Obsolete("Do not send bcl messages down.")]
        public object[] lootDropsDeprecated;

        /// <summary>
        /// Starts as an empty array, so a pool constructed without ids loops over nothing.
        /// </summary>
        [ProtoMember(3)]
        public int[] lootDropIds = new int[0];
    }

    [Serializable]
    [ProtoContractTemplate]
    public class LootPoolListMessage : ProtobufList<LootPoolMessage> { }
}
