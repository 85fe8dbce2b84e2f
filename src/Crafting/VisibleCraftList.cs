/*
 * The crafts the player can see, in craft order (minLevel, then craft id): those whose
 * minVisibleLevel the player's level has reached. Reloaded whenever "Crafts" is updated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;

namespace Belsavel.Crafting
{
	public class VisibleCraftList : FilteredCraftList<VisibleCraftList>
	{
		public List<CraftMessage> Crafts { get; private set; }

		protected override ICollection GetFilteredCraftList()
		{
			int level = UserInfo.Instance.Level;
			return base.GetFilteredCraftList().Cast<ICraftMessage>().Select(craft => craft.BaseCraft).Where(craft => craft.minVisibleLevel <= level).ToList();
		}

		protected override void ReloadData()
		{
			List<CraftMessage> crafts = GetFilteredCraftList().Cast<CraftMessage>().ToList();
			crafts.Sort();
			Crafts = crafts;
		}
	}
}
