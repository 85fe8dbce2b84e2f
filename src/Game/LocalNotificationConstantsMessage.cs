/*
 * Protobuf pair of integers bounding the local-notification sending window, sent as field 11 of
 * the app constants message.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class LocalNotificationConstantsMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int sendingWindowStartTime;

        [ProtoBuf.ProtoMember(2)]
        public int sendingWindowEndTime;
    }
}
