/*
 * Protobuf-net record of saved player data that combines general user info, puzzle user info, a
 * numberOfTimesDeclinedFBConnect counter and third-party user data. Its read-only properties serve
 * the two user-info interfaces.
 */
using System;
using ProtoBuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [Serializable]
    [ProtoContract]
    public class AppUserInfoMessage : ProtobufMessage, IPuzzleUserInfoMessage, IUserInfoMessage
    {
      [ProtoMember(1)]
      public UserInfoMessage userInfo;
    
      [ProtoMember(2)]
      public PuzzleUserInfoMessage puzzleUserInfo;

      [ProtoMember(3)]
      public int numberOfTimesDeclinedFBConnect;

      [ProtoMember(4)]
      public ThirdPartyUserDataMessage thirdPartyUserData;

      public AppUserInfoMessage()
      {
        // Only this member is created up front, so a newly constructed message has it while
        // userInfo and puzzleUserInfo start out null.
        thirdPartyUserData = new ThirdPartyUserDataMessage();  
      }

      public UserInfoMessage UserInfo
      {
        get {
          return userInfo;
        }
      }

      public PuzzleUserInfoMessage PuzzleUserInfo
      {
        get {
          return puzzleUserInfo;
        }
      }
    }
}
