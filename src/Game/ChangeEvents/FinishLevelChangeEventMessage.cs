/*
 * Tells the server how a level ended: won or lost, score, stars and moves made.
 */
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Protobuf-net writes each member under its ProtoMember number. Field 1 is the required
    /// wrapper and fields 2 to 6 carry the result, so changing a number changes the wire format.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class FinishLevelChangeEventMessage : Belsavel.Core.Protobuf.ProtobufMessage, IChangeEvent
    {
        [ProtoBuf.ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage { get; private set; }

        public FinishLevelChangeEventMessage()
        {
            // Created here so the required field 1 is never null when serialized.
            ChangeEventMessage = new ChangeEventMessage();
        }

        [ProtoBuf.ProtoMember(2)]
        public int levelNumber;

        [ProtoBuf.ProtoMember(3)]
        public bool won;

        [ProtoBuf.ProtoMember(4)]
        public int score;

        [ProtoBuf.ProtoMember(5)]
        public int stars;

        [ProtoBuf.ProtoMember(6)]
        public int movesMade;
    }
}
