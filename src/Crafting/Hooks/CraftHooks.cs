/*
 * Static hook lists that adjust craft maturity and fertilize cost; they start as NullHookList
 * instances. FertilizeCostInfo carries the raw cost and the time remaining.
 */
using Belsavel.Core;
using Belsavel.Currency;

namespace Belsavel.Crafting.Hooks
{
	public struct FertilizeCostInfo
	{
		public int fertilizeCost;
		public long timeRemaining;

		public FertilizeCostInfo(int fertilizeCost, long timeRemaining)
		{
			this.fertilizeCost = fertilizeCost;
			this.timeRemaining = timeRemaining;
		}
	}

	public static class CraftHooks
	{
		public static HookList<CraftMessage, int> maturityHooks = new NullHookList<CraftMessage, int>();
		public static HookList<FertilizeCostInfo, int> fertilizeCostHooks = new NullHookList<FertilizeCostInfo, int>();
	}
}
