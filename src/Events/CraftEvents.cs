/*
 * Game events of crafting: a craft started (by craft id, and by the cell's item id) and a craft
 * harvested.
 */
namespace Belsavel.Events
{
	public class StartCraftEvent : GameEvent
	{
		public readonly int craftId;

		public StartCraftEvent(int craftId)
		{
			this.craftId = craftId;
		}
	}

	public class StartCraftWithItemIdEvent : GameEvent
	{
		public readonly int itemId;

		public StartCraftWithItemIdEvent(int itemId)
		{
			this.itemId = itemId;
		}
	}

	public class HarvestCraftEvent : GameEvent
	{
		public readonly int craftId;

		public HarvestCraftEvent(int craftId)
		{
			this.craftId = craftId;
		}
	}
}
