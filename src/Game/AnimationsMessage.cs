/*
 * Protobuf message holding four string-to-string dictionary messages, one per named animation
 * group, carried as field 30 of the app constants message; member numbers 1 to 4 fix the wire
 * layout.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class AnimationsMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public StringToStringDictionaryMessage baby_quad;

        [ProtoBuf.ProtoMember(2)]
        public StringToStringDictionaryMessage standard_biped;

        [ProtoBuf.ProtoMember(3)]
        public StringToStringDictionaryMessage obstacle_gopher_recipe;

        [ProtoBuf.ProtoMember(4)]
        public StringToStringDictionaryMessage gopherObstacle;
    }
}
