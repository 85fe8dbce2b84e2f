/*
 * Tells the server that the player started a level.
 */
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game.ChangeEvents
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class StartLevelChangeEventMessage : ChangeEventMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int levelNumber;
    }
}
