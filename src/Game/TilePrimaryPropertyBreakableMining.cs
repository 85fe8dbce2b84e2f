/*
 * A breakable block of a mining level, with its own materials per layer.
 */
namespace Belsavel.Game
{
    public class TilePrimaryPropertyBreakableMining : TilePrimaryPropertyBreakable
    {
        public override TilePrimaryPropertyType PropertyType()
        {
            return TilePrimaryPropertyType.BreakableMining;
        }

        public override string MaterialNameForCount()
        {
            return string.Format("breakable_mining{0}_material", message.count);
        }
    }
}
