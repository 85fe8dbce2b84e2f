/*
 * The value the server assumes for a message field it does not send.
 */
using System;

namespace Belsavel.Core.Protobuf
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class S8ServerDefaultValue : Attribute
	{
		public object Value { get; private set; }

		public S8ServerDefaultValue(object value)
		{
			Value = value;
		}
	}
}
