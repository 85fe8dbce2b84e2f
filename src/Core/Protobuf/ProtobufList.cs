/*
 * A message whose content is one list, held in values (null when the list is empty).
 */
using System;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	public class ProtobufList<T> : ProtobufMessage
	{
		public T[] values;
	}
}
