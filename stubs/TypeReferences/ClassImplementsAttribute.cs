// Stand-in for the TypeReferences package's ClassImplements inspector attribute.
using System;

namespace TypeReferences
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ClassImplementsAttribute : Attribute
	{
		public Type InterfaceType { get; private set; }
		public ClassImplementsAttribute(Type interfaceType) { InterfaceType = interfaceType; }
	}
}
