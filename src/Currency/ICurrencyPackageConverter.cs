/*
 * Answers what an amount of currency costs in favor, grants as reward and which items buy it.
 */
using System.Collections.Generic;
using Belsavel.Items;

namespace Belsavel.Currency
{
	public interface ICurrencyPackageConverter
	{
		int FavorCostForCurrency(int quantityNeeded, CurrencyType currencyType);
		int RewardAmountForCurrency(int quantityNeeded, CurrencyType currencyType);
		IEnumerable<ItemMessage> PurchaseListForCurrency(int quantityNeeded, CurrencyType currencyType);
	}
}
