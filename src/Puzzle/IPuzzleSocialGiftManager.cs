/*
 * Redeems the gifts friends send, within the daily limit.
 */
namespace Belsavel.Puzzle
{
    public interface IPuzzleSocialGiftManager
    {
        bool HandleGiftRedeemed(int time);
        bool RedeemedMaxGiftsToday();
    }
}
