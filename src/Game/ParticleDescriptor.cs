/*
 * Names a particle effect played where a piece is removed, and the special type that caused it.
 */
namespace Belsavel.Game
{
    public class ParticleDescriptor
    {
        public string name;
        public SpecialTileType specialTileType;

        public ParticleDescriptor(string name, SpecialTileType specialTileType = SpecialTileType.None)
        {
            this.name = name;
            this.specialTileType = specialTileType;
        }
    }
}
