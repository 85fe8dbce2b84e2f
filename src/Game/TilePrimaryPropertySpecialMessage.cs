/*
 * Colour and kind of a special piece.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    /// <summary>
    /// Saved with the tile as two fields: the piece's colour (field 1) and its kind of special
    /// (field 2).
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class TilePrimaryPropertySpecialMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public Tile.Color tileColor;

        [ProtoBuf.ProtoMember(2)]
        public SpecialTileType specialType;

        public TilePrimaryPropertySpecialMessage()
        {
        }

        /// <summary>
        /// Copies both fields from other.
        /// </summary>
        public TilePrimaryPropertySpecialMessage(TilePrimaryPropertySpecialMessage other)
        {
            tileColor = other.tileColor;
            specialType = other.specialType;
        }
    }
}
