/*
 * Checks that FacebookUserInfo derives gifts still allowed from the server limit minus those sent,
 * and adds accepted gifts to the server's history.
 */
using System.Collections.Generic;
using Belsavel.Core.GameContext;
using Belsavel.Social;
using UnityEngine;
using Xunit;

namespace Belsavel.Tests
{
	public class SocialTests
	{
		[Fact]
		public void FacebookUserInfoCountsGiftsSentAgainstTheServerLimitAndAddsGiftsAccepted()
		{
			EngineLoop.Reset();
			FacebookUserInfo info = FacebookUserInfo.Instance;
			info.propertyName = "facebookUserInfo";
			var message = new FacebookUserInfoMessage();
			// A limit of 5 with 2 already sent leaves 3.
			message.giftSendInfo.limits.maxLimit = 5;
			message.giftSendInfo.history.numOfRequests = 2;
			message.giftAcceptInfo.history.numOfRequests = 2;
			GameContextController.Instance.UpdateGameContext(new Dictionary<string, object> { { "facebookUserInfo", message } });
			Assert.Equal(3, info.NumGiftSendRequestsAllowed);
			// Sending 4 more makes 6 against a limit of 5, and the allowance reads 0.
			info.OnGiftsSent(4);
			Assert.Equal(0, info.NumGiftSendRequestsAllowed);
			// Accepted gifts go from 2 to 3.
			info.OnGiftsAccepted(1);
			Assert.Equal(3, info.NumGiftsAccepted);
		}
	}
}
