/*
 * Prices speeding up a craft from the time left. When the shared constant
 * UseCurvedProratedFertilizeCost is set, the cost follows a curve of (time bound, cost) points.
 * Otherwise the base cost is spread evenly over the maturity.
 */
using Belsavel.Core;
using Belsavel.Core.AppConstants;

namespace Belsavel.Currency
{

	public class CurrencyConverter:ICurrencyConverter
	{

		public int ProratedFertilizeCost(int maturity,int baseFertilizeCost, int secondsToMaturity,int timeInterval=1)
		{

			if (maturity <= 0)
			{
				return 0;
			}

			if (GameContextModel<ISharedConstants,SharedConstants>.Instance.UseCurvedProratedFertilizeCost)
			{
				return CurvedProratedFertilizeCost(secondsToMaturity);
			}

			if (timeInterval <= 0)
			{
				timeInterval = 1;
			}

			// With maturity 300, base cost 30, 100 left and interval 1, there are 300 increments
			// of 0.1, giving 10. The result is rounded up and never goes below 0.
			float numberOfIncrements = UnityEngine.Mathf.Ceil((float)maturity / (float)timeInterval);
			float costPerIncrement = baseFertilizeCost / numberOfIncrements;
			float proratedUnFertilizedCost = costPerIncrement * ((float)secondsToMaturity / (float)timeInterval);
			return UnityEngine.Mathf.Max(0, (int)UnityEngine.Mathf.Ceil(proratedUnFertilizedCost));
		}

		private int CurvedProratedFertilizeCost(int timeRemaining)
		{
			int lastTimeBound = 0;
			int timeBound = int.MaxValue;
			int lastCost = 0;
			int cost = 0;
			double result = -1;

			if (GameContextModel<ISharedConstants, SharedConstants>.Instance.ProratedFertilizeCostParameters == null ||
			    GameContextModel<ISharedConstants, SharedConstants>.Instance.ProratedFertilizeCostParameters.Count == 0)
			{
				return 0;
			}

			// Neighbouring entries, in enumeration order, form straight segments. With {100:10,
			// 300:60} and 200 left, the slope is 0.25 and the cost is 35. Exactly 300 gives 60,
			// and past the last key that key's cost applies; the result is floored and kept at 0
			// or more.
			foreach (var param in GameContextModel<ISharedConstants, SharedConstants>.Instance.ProratedFertilizeCostParameters)
			{
				lastTimeBound = timeBound;
				lastCost = cost;
				timeBound = param.Key;
				cost = param.Value;

				//If we've already found the answer then we don't need to calculate more
				if (result != -1)
				{
					continue;
				}

				if (timeRemaining == timeBound)
				{
					result = cost;
				}
				else if (timeRemaining < timeBound)
				{
					if (timeBound == lastTimeBound)
					{
						result = cost;
					}
					else
					{
						double slope = (double)(cost - lastCost) / (double)(timeBound - lastTimeBound);
						result = lastCost + slope * (timeRemaining - lastTimeBound);
					}
				}

			}

			if (result == -1)
			{
				result = cost; //Where the time is higher than any of the databased values
			}

			return System.Math.Max(0, (int)System.Math.Floor(result));

		}


	}
}
