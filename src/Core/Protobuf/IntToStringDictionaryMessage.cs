/*
 * Wire message of one int-to-string dictionary, registered with data as field 1.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	[ProtoContractTemplate]
	public class IntToStringDictionaryMessage : ProtobufDictionary<int, string>
	{
		public IntToStringDictionaryMessage()
		{
		}

		/// <summary>
		/// Keeps the given dictionary itself as data.
		/// </summary>
		public IntToStringDictionaryMessage(Dictionary<int, string> data) : base(data)
		{
		}
	}
}
