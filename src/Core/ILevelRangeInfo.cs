/*
 * Something offered only to players within a level range.
 */
namespace Belsavel.Core
{
    public interface ILevelRangeInfo
    {
        int MinLevel { get; }
        int MaxLevel { get; }
    }
}
