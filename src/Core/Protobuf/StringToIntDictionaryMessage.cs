/*
 * Wire message of one string-to-int dictionary, registered with data as field 1.
 */
using System;
using System.Collections.Generic;

namespace Belsavel.Core.Protobuf
{
	[Serializable]
	[ProtoContractTemplate]
	public class StringToIntDictionaryMessage : ProtobufDictionary<string, int>
	{
		/// <summary>
		/// Declared because the data constructor removes the implicit parameterless one.
		/// </summary>
		public StringToIntDictionaryMessage()
		{
		}

		public StringToIntDictionaryMessage(Dictionary<string, int> data) : base(data)
		{
		}
	}
}
