/*
 * Concrete slot list exposing slots as ICategorySlotMessage.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Market
{
    public class CategorySlotList : 
        BaseCategorySlotList<ICategorySlotMessage,CategorySlotList> { }
}
