/*
 * Kinds of primary property a tile can carry. The value is also the key of the property's prefab
 * name in TileToPrefabMapMessage.propertyTiles, e.g. Spreadable is looked up under key 13.
 */
namespace Belsavel.Game
{
    public enum TilePrimaryPropertyType
    {
        None = 0,
        Breakable = 1,
        BreakableMining = 2,
        Special = 3,
        Vortex = 4,
        Deadweight = 5,
        FallingObstacle = 6,
        Gopher = 7,
        Morph = 8,
        SuperBreakableMining = 9,
        SuperBreakableMiningRecipe = 10,
        Normal = 11,
        Spreadable = 13
    }
}
