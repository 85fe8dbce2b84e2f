/*
 * Tells the server that the player started a level.
 */
using Belsavel.Core.ChangeEvents;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Uses the same layout as the finish message: the required change-event wrapper as field 1 and
    /// the level number as field 2.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class StartLevelChangeEventMessage : Belsavel.Core.Protobuf.ProtobufMessage, IChangeEvent
    {
        [ProtoBuf.ProtoMember(1, Name = "changeEventMessage", IsRequired = true)]
        public ChangeEventMessage ChangeEventMessage { get; private set; }

        public StartLevelChangeEventMessage()
        {
            // Filled at construction because field 1 is required when serialized.
            ChangeEventMessage = new ChangeEventMessage();
        }

        [ProtoBuf.ProtoMember(2)]
        public int levelNumber;
    }
}
