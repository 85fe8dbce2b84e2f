/*
 * Hooks that adjust a value: Apply passes the value through each hook with the info it is about.
 * NullHookList has no hooks and returns the value unchanged.
 */
namespace Belsavel.Core
{
	public abstract class HookList<TInfo, TValue>
	{
		public abstract TValue Apply(TInfo info, TValue value);
	}

	public class NullHookList<TInfo, TValue> : HookList<TInfo, TValue>
	{
		public override TValue Apply(TInfo info, TValue value)
		{
			return value;
		}
	}
}
