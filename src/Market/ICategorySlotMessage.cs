/*
 * A store category slot as the slot lists hand it out.
 */
namespace Belsavel.Market
{
    public interface ICategorySlotMessage
    {
    }
}
