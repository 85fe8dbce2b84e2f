/*
 * Marks a dictionary or list message whose protobuf contract is built from its data field
 * (see ProtobufMessage). True says the values are held as object, typed by their users.
 */
using System;

namespace Belsavel.Core.Protobuf
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class ProtoContractTemplate : Attribute
	{
		public bool ObjectValues { get; private set; }

		public ProtoContractTemplate(bool objectValues = false)
		{
			ObjectValues = objectValues;
		}
	}
}
