/*
 * Something that can be bought with one currency.
 */
namespace Belsavel.Currency
{
	public interface ICurrencyPurchasable
	{
		int GetCurrencyCost();
		CurrencyType GetCurrencyType();
	}
}
