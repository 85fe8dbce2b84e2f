/*
 * Mining block that names its material after the remaining count (count 3 gives
 * "super_breakable_mining3_material") and is not damaged by matches next to it.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game {
public class TilePrimaryPropertySuperBreakableMining : TilePrimaryPropertyBreakableMining {
	public override TilePrimaryPropertyType PropertyType() {
		return TilePrimaryPropertyType.SuperBreakableMining;
	}

	public override string MaterialNameForCount() {
		return string.Format("super_breakable_mining{0}_material", message.count);
	}

	public override bool AffectedByAdjacentMatch(TileSlot slot = null) {
		return false;
	}
}
}
