/*
 * A message whose content is one dictionary, held in data.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	public class ProtobufDictionary<TKey, TValue> : ProtobufMessage
	{
		public Dictionary<TKey, TValue> data = new Dictionary<TKey, TValue>();

		public ProtobufDictionary()
		{
		}

		public ProtobufDictionary(Dictionary<TKey, TValue> data)
		{
			this.data = data;
		}
	}
}
