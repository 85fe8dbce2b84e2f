/*
 * The colour a morph piece has taken; None until a match beside it colours it.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class TilePrimaryPropertyMorphMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public Tile.Color color;

        public TilePrimaryPropertyMorphMessage()
        {
        }

        public TilePrimaryPropertyMorphMessage(TilePrimaryPropertyMorphMessage other)
        {
            color = other.color;
        }
    }
}
