/*
 * Exposes leaderboard ids from protobuf-serialized game-context data: one global id, and a map
 * from int keys to ids whose wrapper is field 2 of the message.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    public class SocialPlatform : GameContextModel<SocialPlatformMessage, SocialPlatform>
    {
      public SocialPlatform()
      {
      }

      public string GlobalLeaderboardId
      {
        get {
          return Data.globalLeaderboardId;
        }
      }

      public Dictionary<int, string> WorldLeaderboardIds
      {
        get {
          // A null wrapper means no map was sent, and callers get null rather than an empty
          // dictionary.
          if (Data.worldLeaderboardIds == null) {
            return null;
          }

          return Data.worldLeaderboardIds.data;
        }
      }
    }

    [ProtoContract]
    public class SocialPlatformMessage : ProtobufMessage
    {
      [ProtoMember(1)]
      public string globalLeaderboardId;

      [ProtoMember(2)]
      public IntToStringDictionaryMessage worldLeaderboardIds;
    }
}
