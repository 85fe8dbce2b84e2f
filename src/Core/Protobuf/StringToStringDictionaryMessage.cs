/*
 * Wire message of one string-to-string dictionary, registered with data as field 1.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	[ProtoContractTemplate]
	public class StringToStringDictionaryMessage : ProtobufDictionary<string, string>
	{
		public StringToStringDictionaryMessage()
		{
		}

		/// <summary>
		/// Keeps the given dictionary itself as data.
		/// </summary>
		public StringToStringDictionaryMessage(Dictionary<string, string> data) : base(data)
		{
		}
	}
}
