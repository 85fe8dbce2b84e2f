/*
 * Prices speeding up a craft from the time left.
 */
namespace Belsavel.Currency
{
	public interface ICurrencyConverter
	{
		int ProratedFertilizeCost(int maturity, int baseFertilizeCost, int secondsToMaturity, int timeInterval = 1);
	}
}
