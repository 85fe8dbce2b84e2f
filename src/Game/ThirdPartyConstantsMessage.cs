/*
 * Protobuf message of five integer settings for gift, request and invitation cooldowns and for
 * message-center gift redemption limits, delivered as field 46 of the app constants message.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game 
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class ThirdPartyConstantsMessage : ProtobufMessage
    {
        [ProtoBuf.ProtoMember(1)]
        public int giftCooldown;

        [ProtoBuf.ProtoMember(2)]
        public int requestCooldown;

        [ProtoBuf.ProtoMember(3)]
        public int invitationCooldown;

        [ProtoBuf.ProtoMember(4)]
        public int thirdPartyMessageCenterGiftRedeemHistoryLookback;

        [ProtoBuf.ProtoMember(5)]
        public int thirdPartyMessageCenterDailyGiftRedeemLimit;
    }
}
