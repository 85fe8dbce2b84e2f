/*
 * A message whose content is one list, held in data.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	public class ProtobufList<T> : ProtobufMessage
	{
		public List<T> data = new List<T>();
	}
}
