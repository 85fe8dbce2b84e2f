/*
 * Properties a board slot can carry under its tile: a drop target where falling obstacles leave
 * the board, and walls on its right or bottom edge.
 */
namespace Belsavel.Game
{
    public enum TileSlotPropertyType
    {
        None = 0,
        DropTarget,
        WallRight,
        WallBottom
    }
}
