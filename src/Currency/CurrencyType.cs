/*
 * Kinds of currency a price can be paid in.
 */
namespace Belsavel.Currency
{
	public enum CurrencyType
	{
		CASH,
		FAVORPOINTS
	}
}
