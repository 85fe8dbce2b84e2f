/*
 * Met when the player's level lies within the value's level range; a MaxLevel of 0 (unset) sets no
 * upper bound.
 */
namespace Belsavel.Core
{
    public class CriterionUserInLevelRange<T> : ICriterion<T> where T : ILevelRangeInfo
    {
        public bool IsCriterionMet(T value)
        {
            int level = UserInfo.Instance.Level;
            return level >= value.MinLevel && (value.MaxLevel <= 0 || level <= value.MaxLevel);
        }
    }
}
