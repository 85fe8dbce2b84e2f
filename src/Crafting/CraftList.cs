/*
 * Concrete craft list, reached as GameContextModel<CraftDictionaryMessage, CraftList>.Instance.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Crafting
{
	public class CraftList : BaseCraftList<ICraftMessage, CraftList> { }
}
