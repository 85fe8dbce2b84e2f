/*
 * Kinds of special tile a larger match creates: a row or column blaster from four in a line, a
 * bomb from a square, a cross blaster from crossing lines and a type destroyer from five in a row.
 */
namespace Belsavel.Game
{
    public enum SpecialTileType
    {
        None = 0,
        ColumnBlaster,
        RowBlaster,
        Bomb,
        CrossBlaster,
        TypeDestroyer
    }
}
