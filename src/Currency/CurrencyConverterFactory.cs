/*
 * Holds the ICurrencyConverter in use. GetFactory returns the converter passed to
 * SetCurrencyConverter. When none is set, or null was set, it lazily creates and caches a shared
 * default CurrencyConverter.
 */
using UnityEngine;

namespace Belsavel.Currency
{
	public static class CurrencyConverterFactory
	{
		static ICurrencyConverter _converterInstance;
		static ICurrencyConverter _defaultConverter;

	    public static ICurrencyConverter GetFactory()
	    {
		    if (_converterInstance == null)
		    {
			    _converterInstance = GetDefaultConverter();
		    }
		   return _converterInstance;
	    }
	    public static ICurrencyConverter GetDefaultConverter()
	    {
		    if (_defaultConverter == null)
		    {
			    _defaultConverter = new CurrencyConverter();
		    }
		    return _defaultConverter;
	    }

		public static void SetCurrencyConverter(ICurrencyConverter converter)
	    {
		    _converterInstance = converter;
	    }

	}
}
