/*
 * Effects of swapping two special tiles with each other, or a type destroyer with any tile.
 */
namespace Belsavel.Game
{
    public enum SpecialSwapType
    {
        None = 0,
        Blasters,
        BlasterBomb,
        Bombs,
        TypeDestroyer
    }
}
