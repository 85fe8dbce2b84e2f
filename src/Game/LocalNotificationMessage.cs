/*
 * Protobuf entry of the local notifications list, sent as field 12 of the app constants message.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class LocalNotificationMessage : ProtobufMessage
    {
    }
}
