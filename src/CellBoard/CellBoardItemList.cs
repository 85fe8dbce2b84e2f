/*
 * The item catalogue as the cell board sees it, by item id.
 */
using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Items;

namespace Belsavel.CellBoard
{
	public class CellBoardItemList : GameContextModel<ItemDictionaryMessage, CellBoardItemList>
	{
		/// <summary>Null for an unknown item id.</summary>
		public ItemMessage LoadById(int itemId)
		{
			object item;
			return Data.data.TryGetValue(itemId, out item) ? item as ItemMessage : null;
		}
	}
}
