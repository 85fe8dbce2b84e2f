/*
 * Protobuf contract for an item loot record, with level bounds and loot entry keys, plus a
 * dictionary container keyed by int. Field numbers fix the wire format, so renumbering breaks
 * existing data.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
    [Serializable]
    [ProtoContract]
    public class ItemLootMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public int itemId;

        [ProtoMember(3)]
        public int secondaryItemId;

        [ProtoMember(4)]
        public string changeEvent;

        [ProtoMember(5)]
        public int[] activeQuestIds;

        [ProtoMember(6)]
        public int startTime;

        [ProtoMember(7)]
        public int endTime;

        [ProtoMember(8)]
        public int minLevel;

        [ProtoMember(9)]
        public int maxLevel;

        [ProtoMember(10)]
        public string[] lootEntryKeys;
    }

    [Serializable]
    [ProtoContractTemplate]
    public class ItemLootDictionaryMessage : ProtobufDictionary<int, ItemLootMessage> { }
}
