/*
 * Derived craft values. GetMaturity passes the stored maturity through the maturity hooks.
 * GetFertilizeCost prorates fertilizeCost over that hooked maturity with the current converter,
 * then applies the fertilize-cost hooks. GetCraftKey builds a string key.
 */
using Belsavel.Crafting.Hooks;
using Belsavel.Currency;


namespace Belsavel.Crafting
{
	public static class CraftMessageExtensions
	{
		public static int GetFertilizeCost(this CraftMessage message, long timeRemaining)
		{
			FertilizeCostInfo info = new FertilizeCostInfo(message.fertilizeCost, timeRemaining);
			var currencyConverter = CurrencyConverterFactory.GetFactory();

			int baseFertilizeCost =  currencyConverter.ProratedFertilizeCost( message.GetMaturity(),
				                                                              message.fertilizeCost,
				                                                              (int)timeRemaining);
			return CraftHooks.fertilizeCostHooks.Apply(info, baseFertilizeCost);
		}

		public static int GetMaturity(this CraftMessage message)
		{
			return CraftHooks.maturityHooks.Apply(message, message.maturity);
		}

		public static string GetCraftKey(this CraftMessage message)
		{
			// Craft id 42 gives "craft42".
			return "craft" + message.craftId;
		}
	}
}
