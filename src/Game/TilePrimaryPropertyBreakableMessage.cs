/*
 * Layers left on a breakable piece; a gopher uses the count as its stun mark.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class TilePrimaryPropertyBreakableMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int count;

        public TilePrimaryPropertyBreakableMessage()
        {
        }

        public TilePrimaryPropertyBreakableMessage(TilePrimaryPropertyBreakableMessage other)
        {
            count = other.count;
        }
    }
}
