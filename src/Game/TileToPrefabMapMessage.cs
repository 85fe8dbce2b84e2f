/*
 * Protobuf message mapping integer keys to strings for each kind of tile and particle effect,
 * delivered as field 3 of the app constants message and exposed as TilePrefabs. Every field except
 * typeDestroyerTile is an int-to-string dictionary message, so each category holds at most one
 * string per key, and categories absent from the payload stay null.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class TileToPrefabMapMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public IntToStringDictionaryMessage normalTiles;

        [ProtoBuf.ProtoMember(2)]
        public IntToStringDictionaryMessage rowBlasterTiles;

        [ProtoBuf.ProtoMember(3)]
        public IntToStringDictionaryMessage columnBlasterTiles;

        [ProtoBuf.ProtoMember(4)]
        public IntToStringDictionaryMessage crossBlasterTiles; 

        [ProtoBuf.ProtoMember(5)]
        public IntToStringDictionaryMessage bombTiles;

        /// <summary>
        /// The only single-string field, so this tile has one value no matter which key is
        /// involved.
        /// </summary>
        [ProtoBuf.ProtoMember(6)]
        public string typeDestroyerTile;

        [ProtoBuf.ProtoMember(7)]
        public IntToStringDictionaryMessage propertyTiles;
        
        [ProtoBuf.ProtoMember(8)]
        public IntToStringDictionaryMessage blasterExplodeArmParticles;
        
        [ProtoBuf.ProtoMember(9)]
        public IntToStringDictionaryMessage blasterExplodeCenterParticles;

        [ProtoBuf.ProtoMember(10)]
        public IntToStringDictionaryMessage bombExplodeParticles;

        [ProtoBuf.ProtoMember(11)]
        public IntToStringDictionaryMessage blasterSquishCenterParticles;

        [ProtoBuf.ProtoMember(12)]
        public IntToStringDictionaryMessage vortexColoredTiles;

        [ProtoBuf.ProtoMember(13)]
        public IntToStringDictionaryMessage vortexTileSlotPropertyTiles;
    }
}
