/*
 * Facebook requests and gifts: the change events the gifting model sends are made by the factory
 * that the app installs at start.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core.ChangeEvents;
using Belsavel.Social.ChangeEvents;

namespace Belsavel.Social
{
	/// <summary>
	/// Builds the change events for the four gifting actions, so swapping the implementation
	/// changes which messages are made without changing FBGiftingModel.
	/// </summary>
	public interface IFBGiftingModelChangeEventFactory
	{
		IChangeEvent MakeSendRequestChangeEvent(List<string> toProfileIds, int requestItemId);
		IChangeEvent MakeSendGiftChangeEvent(List<string> toProfileIds, int giftItemId);
		IChangeEvent MakeAcceptRequestChangeEvent(List<string> requestIds, List<string> profileIds);
		IChangeEvent MakeCollectAndResendGiftChangeEvent(List<string> giftIds, List<string> profileIds);
	}

	public class FBGiftingModel : MonoBehaviour
	{
		/// <summary>
		/// Stays null until assigned; nothing in this class creates one.
		/// </summary>
		public IFBGiftingModelChangeEventFactory changeEventFactory;
	}

	/// <summary>
	/// Each method wraps its arguments unchanged in the matching change event message, passing the
	/// same list references it was given.
	/// </summary>
	public class AppFBGiftingModelChangeEventFactory : IFBGiftingModelChangeEventFactory
	{
		/// <summary>
		/// For example, two profile ids and item 5 give one SendRequestChangeEventMessage carrying
		/// both ids and item 5.
		/// </summary>
		public IChangeEvent MakeSendRequestChangeEvent(List<string> toProfileIds, int requestItemId)
		{
			return new SendRequestChangeEventMessage(toProfileIds, requestItemId);
		}

		public IChangeEvent MakeSendGiftChangeEvent(List<string> toProfileIds, int giftItemId)
		{
			return new SendGiftChangeEventMessage(toProfileIds, giftItemId);
		}

		public IChangeEvent MakeAcceptRequestChangeEvent(List<string> requestIds, List<string> profileIds)
		{
			return new AcceptRequestChangeEventMessage(requestIds, profileIds);
		}

		public IChangeEvent MakeCollectAndResendGiftChangeEvent(List<string> giftIds, List<string> profileIds)
		{
			return new CollectAndResendGiftChangeEventMessage(giftIds, profileIds);
		}
	}
}
