/*
 * One level as the game receives it: the shared level data (id, energy cost) and the puzzle
 * itself: board size, colours, moves, the tiles and slot properties placed on the board, and the
 * goal with its recipes.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Levels;

namespace Belsavel.Game
{
    [System.Serializable]
    [ProtoBuf.ProtoContract]
    public class AppLevelDataMessage : ProtobufMessage, ILevelDataMessage
    {
        [ProtoBuf.ProtoContract]
        public class RecipeMessage
        {
            [ProtoBuf.ProtoMember(1)] public Recipe.RecipeType type;
            [ProtoBuf.ProtoMember(2)] public int amount;
        }

        [ProtoBuf.ProtoContract]
        public class GoalMessage
        {
            [ProtoBuf.ProtoMember(1)] public LevelType levelType;
            [ProtoBuf.ProtoMember(2)] public List<RecipeMessage> recipes = new List<RecipeMessage>();
        }

        /// <summary>
        /// A tile placed at the start; count is the layers of a breakable.
        /// </summary>
        [ProtoBuf.ProtoContract]
        public class TileMessage
        {
            [ProtoBuf.ProtoMember(1)] public int row;
            [ProtoBuf.ProtoMember(2)] public int column;
            [ProtoBuf.ProtoMember(3)] public Tile.Color color;
            [ProtoBuf.ProtoMember(4)] public TilePrimaryPropertyType propertyType;
            [ProtoBuf.ProtoMember(5)] public int count;
            [ProtoBuf.ProtoMember(6)] public SpecialTileType specialType;
            [ProtoBuf.ProtoMember(7)] public Recipe.RecipeType vortexRecipeType;
        }

        [ProtoBuf.ProtoContract]
        public class SlotPropertyMessage
        {
            [ProtoBuf.ProtoMember(1)] public int row;
            [ProtoBuf.ProtoMember(2)] public int column;
            [ProtoBuf.ProtoMember(3)] public TileSlotPropertyType type;
        }

        [ProtoBuf.ProtoContract]
        public class AppLevelMessage
        {
            [ProtoBuf.ProtoMember(1)] public int width;
            [ProtoBuf.ProtoMember(2)] public int height;
            /// <summary>
            /// Refilled tiles take colours 1 to colors.
            /// </summary>
            [ProtoBuf.ProtoMember(3)] public int colors;
            [ProtoBuf.ProtoMember(4)] public int moves;
            [ProtoBuf.ProtoMember(5)] public int seed;
            [ProtoBuf.ProtoMember(6)] public GoalMessage goal = new GoalMessage();
            [ProtoBuf.ProtoMember(7)] public List<TileMessage> tiles = new List<TileMessage>();
            [ProtoBuf.ProtoMember(8)] public List<SlotPropertyMessage> slotProperties = new List<SlotPropertyMessage>();
            [ProtoBuf.ProtoMember(9)] public bool endGameBonusDisabled;
        }

        [ProtoBuf.ProtoMember(1)]
        public LevelDataMessage levelData;

        [ProtoBuf.ProtoMember(2)]
        public AppLevelMessage appLevel;

        public LevelDataMessage LevelData
        {
            get { return levelData; }
        }
    }
}
