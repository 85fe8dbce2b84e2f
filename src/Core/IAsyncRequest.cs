/*
 * A request a coroutine can yield on: MoveNext stays true until IsFinished.
 */
using System.Collections;

namespace Belsavel.Core
{
	public interface IAsyncRequest : IEnumerator
	{
		bool IsFinished { get; }
		float Progress { get; }
		string Error { get; }
	}
}
