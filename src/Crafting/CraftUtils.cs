/*
 * Static craft helpers: checks for parts, currency and level, plus the matching charge and part
 * consumption. Each looks up the craft through the list indexer, so callers confirm first that the
 * id exists, as CraftModel.CanStartCraft does.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;

using Belsavel.Core.GameContext;
namespace Belsavel.Crafting
{
	public class CraftUtils
	{

		public static void ConsumePartsForCraft(int craftId)
		{
			ICraftMessage craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[craftId];
			foreach (var part in craftMessage.BaseCraft.parts)
			{
				BoardStorageManager.Instance.UnstoreItem(part.itemId, part.quantity);
			}
		}

		public static void ChargeForCraft(int craftId)
		{
			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[craftId];
			// Cash and favor are spent separately, and each SpendCurrency call rechecks its own
			// balance.
			CurrencyManager.Instance.SpendCurrency(craftMessage.BaseCraft.cost, CurrencyType.CASH);
			CurrencyManager.Instance.SpendCurrency(craftMessage.BaseCraft.favorCost, CurrencyType.FAVORPOINTS);
		}

		public static bool CanAffordCraft(int craftId)
		{
			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[craftId];
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(craftMessage.BaseCraft.cost, CurrencyType.CASH))
			{
				return false;
			}

			if (!(CurrencyManager.Instance.CheckIfUserCanAfford(craftMessage.BaseCraft.favorCost, CurrencyType.FAVORPOINTS)))
			{
				return false;
			}

			return true;
		}

		public static bool HasAllPartsForCraft(int craftId)
		{
			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[craftId];
			// An empty parts list passes; otherwise the first part with too few stored ends the
			// check with false.
			foreach (var part in craftMessage.BaseCraft.parts)
			{
				if (BoardStorageManager.Instance.HasItem(part.itemId, part.quantity) == false)
				{
					return false;
				}
			}

			return true;
		}

		public static bool IsLevelHighEnoughForCraft(int craftId)
		{
			var craftMessage = GameContextModel<CraftDictionaryMessage, CraftList>.Instance[craftId];
			// The comparison is inclusive: level 5 meets minLevel 5.
			return GameContextModel<IUserInfoMessage, UserInfo>.Instance.Level >= craftMessage.BaseCraft.minLevel;
		}
	}
}
