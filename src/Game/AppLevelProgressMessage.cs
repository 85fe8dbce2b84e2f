/*
 * The app's level-progress message, made by AppLevelProgressFactory.
 */
using System;
using ProtoBuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Levels;

namespace Belsavel.Game
{
    [Serializable]
    [ProtoContract]
    public class AppLevelProgressMessage : ProtobufMessage, ILevelProgressMessage
    {
      [ProtoMember(1)]
      public LevelProgressMessage levelProgress = new LevelProgressMessage();

      /// <summary>
      /// Read-only access to the shared progress record, as ILevelProgressMessage requires; a newly
      /// constructed message already holds an empty record, so this getter then returns it rather
      /// than null.
      /// </summary>
      public LevelProgressMessage LevelProgress
      {
        get {
          return levelProgress;
        }
      }
    }
}
