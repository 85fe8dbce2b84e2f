/*
 * Reads the shared constants out of whatever constants message the game context holds under this
 * model's key; each property forwards one field of SharedConstantsMessage.
 */
using System.Collections.Generic;

namespace Belsavel.Core.AppConstants
{
	public class SharedConstants : GameContextModel<ISharedConstants, SharedConstants>
	{
		SharedConstantsMessage Message
		{
			get { return Data.SharedConstants; }
		}

		public bool UseCurvedProratedFertilizeCost
		{
			get { return Message.useCurvedProratedFertilizeCost; }
		}

		/// <summary>
		/// Seconds remaining mapped to the fertilize cost at that point; null when not sent.
		/// </summary>
		public Dictionary<int, int> ProratedFertilizeCostParameters
		{
			get { return Message.proratedFertilizeCostParameters == null ? null : Message.proratedFertilizeCostParameters.data; }
		}

		public bool CheckStorageCapacityForLoot
		{
			get { return Message.checkStorageCapacityForLoot; }
		}

		public int TimedOutLoginDelay
		{
			get { return Message.timedOutLoginDelay; }
		}

		public string AndroidProjectId
		{
			get { return Message.androidProjectId; }
		}

		public string CrossPromoQuestThumbnailImagePath
		{
			get { return Message.crossPromoQuestThumbnailImagePath; }
		}

		public static bool IsAvailable()
		{
			return IsInstantiated() && Instance.HasData() && Instance.Data.SharedConstants != null;
		}
	}
}
