/*
 * Tells the server how a level ended: won or lost, score, stars and moves made.
 */
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game.ChangeEvents
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class FinishLevelChangeEventMessage : ChangeEventMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int levelNumber;

        [ProtoBuf.ProtoMember(2)]
        public bool won;

        [ProtoBuf.ProtoMember(3)]
        public int score;

        [ProtoBuf.ProtoMember(4)]
        public int stars;

        [ProtoBuf.ProtoMember(5)]
        public int movesMade;
    }
}
