// Stand-in for the TypeReferences package's ClassTypeReference: a serializable reference to a class type.
using System;

namespace TypeReferences
{
	[Serializable]
	public class ClassTypeReference
	{
		public Type Type;

		public ClassTypeReference() { }
		public ClassTypeReference(Type type) { Type = type; }

		public static implicit operator Type(ClassTypeReference reference) { return reference == null ? null : reference.Type; }
		public static implicit operator ClassTypeReference(Type type) { return new ClassTypeReference(type); }
	}
}
