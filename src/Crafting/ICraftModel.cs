/*
 * The craft actions on one board cell: starting and fertilizing a craft, and harvesting it.
 */
namespace Belsavel.Crafting
{
	public interface ICraftModel
	{
		bool StartCraft(int craftId);
		bool Fertilize();
		int CraftTimeRemaining { get; }
	}

	public interface IHarvestCraftModel
	{
		bool HarvestCraft();
	}

	public interface ICraftMessage
	{
		CraftMessage BaseCraft { get; }
	}
}
