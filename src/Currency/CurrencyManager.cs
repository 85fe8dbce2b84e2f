/*
 * Singleton that reads, checks, spends and adds the user's cash and favor points, stored as Cash
 * and FavorAmount on the user info model. Affordability is the difference between cost and
 * balance, and SpendCurrency subtracts only after that check passes. Queries for favor cost,
 * rewards and purchase lists go to a package converter created in Awake from a type picked in the
 * inspector.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using TypeReferences;
using UnityEngine;


namespace Belsavel.Currency
{

	public class CurrencyManager : Singleton<CurrencyManager> {

		/// <summary>
		/// Only types implementing ICurrencyPackageConverter can be picked here.
		/// </summary>
		[ClassImplements(typeof(ICurrencyPackageConverter))]
		public ClassTypeReference currencyPackageConverterType;

		ICurrencyPackageConverter _currencyPackageConverter;

		/// <summary>
		/// Activator.CreateInstance needs a public parameterless constructor. With no type set the
		/// converter stays null, yet FavorCostForCurrency, RewardAmountForCurrency and
		/// PurchaseListForCurrency call it.
		/// </summary>
		void Awake()
		{
			if (currencyPackageConverterType == null)
			{
			}
			else
			{
				_currencyPackageConverter = (ICurrencyPackageConverter)Activator.CreateInstance(currencyPackageConverterType.Type);
			}
		}

	    /// <summary>
	    /// Interface implementation so user can check if they can afford a purchasable item
	    /// </summary>
	    public bool CheckIfUserCanAfford(ICurrencyPurchasable item)
	    {
	    	return CheckIfUserCanAfford(item.GetCurrencyCost(), item.GetCurrencyType());
	    }

	    /// <summary>
		/// Pass in the cost of the craft, or the thing you're buying (whether that's an item to buy, custom dragon time, or some item to spend currency on), the type that you're trying to afford..
		/// </summary>
		/// <returns><c>true</c>, if so, <c>false</c> otherwise.</returns>
		/// <param name="cost">Cost.</param>
		/// <param name="currencyType">Currency type.</param>
		public bool CheckIfUserCanAfford(int cost, CurrencyType currencyType)
		{
			// Negative costs are refused. With 100 cash, a cost of 120 leaves 20 missing and
			// fails, while a cost of 100 leaves 0 and passes.
			if (cost < 0 || CurrencyMissing(cost, currencyType) > 0)
			{

				return false;
			}
			return true;
		}

		/// <summary>
		/// A positive result is the shortfall; zero or negative means the balance covers the cost.
		/// </summary>
		public int CurrencyMissing(int cost, CurrencyType currencyType)
		{
			var amount = CurrencyAmount(currencyType);
			return cost - amount;
		}

		/// <summary>
		/// an interface implementation so user can spend currency on a purchasable item - returns true if the purchase succeeded, false if it didn't
		/// </summary>
		public bool SpendCurrency(ICurrencyPurchasable item)
		{
			return SpendCurrency(item.GetCurrencyCost(), item.GetCurrencyType());
		}

		/// <summary>
		/// A failed check returns false and leaves the balance untouched. With 50 favor points,
		/// spending 20 leaves 30.
		/// </summary>
		public bool SpendCurrency(int cost, CurrencyType currencyType)
		{
			if (!CheckIfUserCanAfford(cost, currencyType))
				return false; //return before we do any of our expensive currency finding
            
	        var amount = CurrencyAmount(currencyType);
	        amount -= cost;
			SetCurrencyAmount(amount, currencyType);

			return true;
		}

		/// <summary>
		/// No check is made, so a negative value lowers the balance with no floor at zero.
		/// </summary>
		public void AddCurrency(int value, CurrencyType currencyType)
		{
            var amount = CurrencyAmount(currencyType);
			amount += value;

            SetCurrencyAmount(amount, currencyType);
		}

	    /// <summary>
	    /// Only CASH and FAVORPOINTS map to stored balances. Any other type reads as 0, so spending
	    /// a positive cost of it fails and a cost of 0 succeeds without change.
	    /// </summary>
	    public int CurrencyAmount(CurrencyType currencyType)
        {
            var amount = 0;
            switch(currencyType)
            {
                case CurrencyType.CASH:
                {
	                amount = GameContextModel<IUserInfoMessage, UserInfo>.Instance.Cash;
                    break;
                }
				case CurrencyType.FAVORPOINTS:
				{
					amount = GameContextModel<IUserInfoMessage, UserInfo>.Instance.FavorAmount;
					break;
				}
            default:
                break;
            }
            return amount;
        }

		public string FormatCurrencyString(int amount)
		{
			// Zero and negative amounts show the shared no-cost string. Others use the "n0"
			// format, which groups digits with no decimals: 12345 shows as "12,345" under an
			// English culture.
			if (amount <= 0)
			{
				return Core.SharedStrings.NoCost;
			}
			return amount.ToString("n0");
		}

		/// <summary>
		/// Pass in an amount of currency that you want and get back the package converter's answer of how many favors it would cost to procure it
		/// </summary>
		/// <returns>The favor cost for the requested currency</returns>
		/// <param name="quantityNeeded">How much currency you want</param>
		/// <param name="currencyType">Currency type.</param>
		public int FavorCostForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			return _currencyPackageConverter.FavorCostForCurrency(quantityNeeded, currencyType);
		}

		/// <summary>
		/// Pass in an amount of currency that you want and get back the package converter's answer of how much in rewards that would get you
		/// </summary>
		/// <returns>The reward amount for the requested currency</returns>
		/// <param name="quantityNeeded">How much currency you want</param>
		/// <param name="currencyType">Currency type.</param>
		public int RewardAmountForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			return _currencyPackageConverter.RewardAmountForCurrency(quantityNeeded, currencyType);
		}

		public IEnumerable<Items.ItemMessage> PurchaseListForCurrency(int quantityNeeded, CurrencyType currencyType)
		{
			return _currencyPackageConverter.PurchaseListForCurrency(quantityNeeded, currencyType);
		}

		void SetCurrencyAmount(int value, CurrencyType currencyType)
	    {
	        // Other currency types are ignored, so AddCurrency with one of them changes nothing.
	        switch(currencyType)
	        {
	            case CurrencyType.CASH:
	            {
	                GameContextModel<IUserInfoMessage, UserInfo>.Instance.Cash = value;
	                break;
	            }
				case CurrencyType.FAVORPOINTS:
				{
					GameContextModel<IUserInfoMessage, UserInfo>.Instance.FavorAmount = value;
					break;
				}
	            default:
	                break;
	        }
	    }


	}
}
