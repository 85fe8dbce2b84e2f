/*
 * Protobuf contract for a loot entry, keyed by entryKey and listing the pool drop keys it rolls,
 * plus the list container LootEntryList loads from.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
    [Serializable]
    [ProtoContract]
    public class LootEntryMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public string entryKey;

        [ProtoMember(2)]
        public int minLevel;

        [ProtoMember(3)]
        public int maxLevel;

        [ProtoMember(4)]
        public string[] lootPoolKeys;
    }

    [Serializable]
    [ProtoContractTemplate]
    public class LootEntryListMessage : ProtobufList<LootEntryMessage> { }
}
