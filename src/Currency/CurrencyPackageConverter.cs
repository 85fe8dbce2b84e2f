/*
 * Package converter that CurrencyManager can be set to create for its favor-cost, reward-amount
 * and purchase-list queries; each method here throws NotImplementedException when called.
 */
using System;
using System.Collections.Generic;
using Belsavel.Items;

namespace Belsavel.Currency
{
	public class CurrencyPackageConverter : ICurrencyPackageConverter
    {

		public int FavorCostForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			throw new NotImplementedException();
		}

		public int RewardAmountForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			throw new NotImplementedException();
		}

		public IEnumerable<ItemMessage> PurchaseListForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			throw new NotImplementedException();
		}
	}
}
