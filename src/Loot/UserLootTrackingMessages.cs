/*
 * Protobuf contract for a user's roll counter on one drop, with a parameterless constructor beside
 * one that sets both fields, plus the list container the user tracking model loads.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Loot
{
    [Serializable]
    [ProtoContract]
    public class UserLootTrackingMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int dropId;

        [ProtoMember(2)]
        public int numRolled;

        #region constructors
        public UserLootTrackingMessage()
        {}

        public UserLootTrackingMessage (int dropId, int numRolled) 
        {
            this.dropId = dropId;
            this.numRolled = numRolled;
        }
        #endregion
    }

    [Serializable]
    [ProtoContractTemplate]
    public class UserLootTrackingListMessage : ProtobufList<UserLootTrackingMessage> { }
}
