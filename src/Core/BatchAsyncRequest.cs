/*
 * Several asynchronous requests awaited as one: finished when all are, with their mean progress
 * and the first error among them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belsavel.Core
{
	public class BatchAsyncRequest : IAsyncRequest
	{
		readonly List<IAsyncRequest> _requests;

		public BatchAsyncRequest(List<IAsyncRequest> requests)
		{
			_requests = requests;
		}

		public bool IsFinished { get { return _requests.All(request => request.IsFinished); } }
		public float Progress { get { return _requests.Count == 0 ? 1.0f : _requests.Average(request => request.Progress); } }
		public string Error { get { return _requests.Select(request => request.Error).FirstOrDefault(error => error != null); } }

		public object Current { get { return null; } }
		public bool MoveNext() { return !IsFinished; }
		public void Reset() {}
	}
}
