/*
 * The levels by level id, as the game context holds them.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [Serializable]
    [ProtoContractTemplate]
    public class AppLevelDataDictionaryMessage : ProtobufDictionary<int, AppLevelDataMessage>
    {
    }

    public class AppLevelDataDictionary : GameContextModel<AppLevelDataDictionaryMessage, AppLevelDataDictionary>
    {
        /// <summary>Null for a level the game context does not hold.</summary>
        public AppLevelDataMessage this[int levelId]
        {
            get
            {
                AppLevelDataMessage level;
                return Data.data.TryGetValue(levelId, out level) ? level : null;
            }
        }
    }
}
