/*
 * Wire message of one int-to-int dictionary, whose data field ProtobufMessage registers as field
 * 1.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	[ProtoContractTemplate]
	public class IntToIntDictionaryMessage : ProtobufDictionary<int, int>
	{
		public IntToIntDictionaryMessage()
		{
		}

		public IntToIntDictionaryMessage(Dictionary<int, int> data) : base(data)
		{
		}
	}
}
