/*
 * Protobuf contracts for configured loot drops and their list container; a drop may carry an item
 * reward and a key reward naming another pool.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
    [Serializable]
    [ProtoContract]
    public class BaseLootDropMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public string dropKey;

        [ProtoMember(3)]
        public int minLevel;

        [ProtoMember(4)]
        public int maxLevel;

        /// <summary>
        /// Zero or less turns off the forced-drop guarantee; otherwise the drop is forced after
        /// maxRolls - 1 misses.
        /// </summary>
        [ProtoMember(5)]
        public int maxRolls;

        /// <summary>
        /// Share of the pool's total valid weight used by LootPool.SelectReward.
        /// </summary>
        [ProtoMember(6)]
        public int weight;

        [ProtoMember(7, DynamicType = true), Obsolete("Use static reward fields 100-200")]
        public object rewardDeprecated;

        [ProtoMember(100)]
        public LootDropItemRewardMessage itemRewardMessage;

        /// <summary>
        /// When set, LootManager follows its dropKey to another pool and records the drop reached
        /// there instead.
        /// </summary>
        [ProtoMember(101)]
        public LootDropKeyRewardMessage keyRewardMessage;
    }

    [Serializable]
    [ProtoContract]
    public class LootDropKeyRewardMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string dropKey;
    }

    [Serializable]
    [ProtoContract]
    public class LootDropItemRewardMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int itemId;

        [ProtoMember(2)]
        public int itemQuantity;
    }

    [Serializable]
    [ProtoContractTemplate]
    public class LootDropListMessage : ProtobufList<BaseLootDropMessage> { }
}
