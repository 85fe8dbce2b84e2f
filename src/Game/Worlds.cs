/*
 * The worlds of the map, as the first level id of each world in order (world 1 first). The first
 * world is always unlocked; a later one is unlocked once its first level is.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    [Serializable]
    [ProtoContractTemplate]
    public class WorldsMessage : ProtobufList<int>
    {
    }

    public class Worlds : GameContextModel<WorldsMessage, Worlds>
    {
        public int NumberOfWorlds()
        {
            return Data.values.Length;
        }

        public bool IsWorldUnLocked(int worldId)
        {
            if (worldId == 1)
            {
                return true;
            }
            if (worldId < 1 || worldId > NumberOfWorlds())
            {
                return false;
            }
            return PuzzleLevelProgressDictionary.Instance.LevelProgressForLevel(Data.values[worldId - 1]) != null;
        }
    }
}
