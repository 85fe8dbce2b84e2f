/*
 * Boost effects an item can carry, placed on the board before the game or used on a touched slot.
 */
namespace Belsavel.Game
{
    public enum BonusType
    {
        None = 0,
        ExtraMoves,
        Hammer,
        ColumnBlaster,
        RowBlaster,
        Bomb,
        TypeDestroyer
    }
}
