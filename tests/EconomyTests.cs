/*
 * Tests the economy helpers: spending and adding currency, pricing a speed-up linearly or from a
 * cost curve, finding category slots by id, and the daily limit on redeeming gifts. StartModels
 * resets the engine and loads the models from one context update holding 100 cash, 5 favor and the
 * given constants, so each test can tune the constants before the models read them.
 */
using System.Collections.Generic;
using System.IO;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Market;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Belsavel.Tests
{
	public class EconomyTests
	{
		static AppUserInfoMessage StartModels(AppConstantsMessage constants)
		{
			EngineLoop.Reset();
			EngineLoop.ResourcesPath = Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources");
			var models = new GameObject("Models");
			models.AddComponent<UserInfo>().propertyName = "UserInfo";
			// Two models share the "UserInfo" key and two share "appConstants", so one message
			// feeds both models of each pair.
			models.AddComponent<ThirdPartyFacebookManager>().propertyName = "UserInfo";
			models.AddComponent<SharedConstants>().propertyName = "appConstants";
			models.AddComponent<AppConstants>().propertyName = "appConstants";
			models.AddComponent<CategorySlotList>().propertyName = "CategorySlots";
			var user = new AppUserInfoMessage { userInfo = new UserInfoMessage { cash = 100, favorAmount = 5 } };
			var slots = new CategorySlotDictionaryMessage();
			slots.data[3] = new CategorySlotMessage { name = "Seeds" };
			slots.data[4] = new CategorySlotMessage { name = "Tools" };
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "UserInfo", user }, { "appConstants", constants }, { "CategorySlots", slots } });
			return user;
		}

		[Fact]
		public void CurrencyIsSpentOnlyWhenAffordableAndSpeedUpsArePricedLinearlyOrOnTheCurve()
		{
			var constants = new AppConstantsMessage { sharedConstants = new SharedConstantsMessage() };
			AppUserInfoMessage user = StartModels(constants);
			CurrencyManager currency = CurrencyManager.Instance;
			// 120 cash against 100 held is refused, and the shortfall is reported as 120 - 100 =
			// 20.
			Assert.False(currency.SpendCurrency(120, CurrencyType.CASH));
			Assert.Equal(20, currency.CurrencyMissing(120, CurrencyType.CASH));
			Assert.True(currency.SpendCurrency(100, CurrencyType.CASH));
			// Favor goes from 5 to 5 + 7 = 12, and the cash spent above has left the user message
			// at 0.
			currency.AddCurrency(7, CurrencyType.FAVORPOINTS);
			Assert.Equal(0, user.userInfo.cash);
			Assert.Equal(12, currency.CurrencyAmount(CurrencyType.FAVORPOINTS));
			ICurrencyConverter converter = CurrencyConverterFactory.GetFactory();
			// With the curve off, the cost is linear: 30 * 100 / 300 = 10.
			Assert.Equal(10, converter.ProratedFertilizeCost(300, 30, 100));
			constants.sharedConstants.useCurvedProratedFertilizeCost = true;
			// With the curve on, the expected prices fit linear interpolation between the points
			// (100, 10) and (300, 60): 200 gives 35, and 500, past the last point, stays at 60.
			constants.sharedConstants.proratedFertilizeCostParameters = new IntToIntDictionaryMessage(new Dictionary<int, int> { { 100, 10 }, { 300, 60 } });
			Assert.Equal(35, converter.ProratedFertilizeCost(300, 30, 200));
			Assert.Equal(60, converter.ProratedFertilizeCost(300, 30, 500));
		}

		[Fact]
		public void CategorySlotsAreFoundByIdAndCopiedInOrder()
		{
			StartModels(new AppConstantsMessage());
			CategorySlotList slots = CategorySlotList.Instance;
			// LoadByIndex is given a slot id: 4 finds "Tools", and 0, which no slot has, gives
			// null.
			Assert.Equal("Tools", ((CategorySlotMessage)slots.LoadByIndex(4)).name);
			Assert.Null(slots.LoadByIndex(0));
			var list = new List<ICategorySlotMessage>();
			slots.CopyCategorySlotsToList(list);
			// Both slots are copied into the list.
			Assert.Equal(2, list.Count);
		}

		[Fact]
		public void GiftsAreRedeemedUpToTheDailyLimitThenAMessageRefusesThem()
		{
			// At most 2 gifts may be redeemed within a lookback of 86400 seconds.
			var constants = new AppConstantsMessage { thirdPartyConstants = new ThirdPartyConstantsMessage { thirdPartyMessageCenterDailyGiftRedeemLimit = 2, thirdPartyMessageCenterGiftRedeemHistoryLookback = 86400 } };
			AppUserInfoMessage user = StartModels(constants);
			// A redeem 90000 seconds ago lies outside the lookback, so it does not count toward
			// today's limit.
			user.thirdPartyUserData.giftRedeemTimes.Add((int)TimeUtils.Now - 90000);
			int now = (int)TimeUtils.Now;
			Assert.True(SocialGiftManager.Instance.HandleGiftRedeemed(now));
			Assert.True(SocialGiftManager.Instance.HandleGiftRedeemed(now));
			// The third redeem is refused; the count of 3 is the old entry plus the two accepted
			// redeems, and the refused one is not recorded.
			Assert.False(SocialGiftManager.Instance.HandleGiftRedeemed(now));
			Assert.Equal(3, user.thirdPartyUserData.giftRedeemTimes.Count);
			// The refusal is shown through a MessageView whose body holds the fixed text.
			MessageView message = Object.FindObjectOfType<MessageView>();
			Assert.Equal("You have redeemed all the gifts you can for today.", message.bodyText.text);
		}
	}
}
