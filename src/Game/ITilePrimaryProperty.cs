/*
 * The rule a tile follows on the board: whether it matches, falls, swaps, how matches on it or
 * beside it change it, and when it can be removed.
 */
using System.Collections.Generic;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
    public interface ITilePrimaryProperty : ITileProperty
    {
        TilePrimaryPropertyType PropertyType();
        void SetupWithMessage(ProtobufMessage msg);
        void SetupGameObject(Tile parent, ITileProperty previousPrimaryProperty);
        bool UpdateWithMatch(Tile t, MatchedTiles match, float delay);
        void UpdateWithAdjacentMatch(Tile removedTile, float delay);
        bool CanBeRemoved();
        bool CanFall();
        bool CanBeSwapped();
        bool CanMatchWith(Tile t);
        bool AffectedByBoost(BonusType bonusType);
        bool AffectedBySpecialTileType(SpecialTileType specialTileType);
        bool AffectedByAdjacentMatch(TileSlot slot = null);
        void StartFall();
        void EndFall();
        int AffectedBySpreadableWithPriority();
        List<Tile.TileType> TypesForQuestCounts();
    }
}
