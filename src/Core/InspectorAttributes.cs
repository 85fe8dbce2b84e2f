/*
 * Editor tooling marks: CustomInspector gives a component the inspector that shows a button for
 * each of its methods marked MakeInspectorButton (labelled with the method name unless given).
 */
using System;

namespace Belsavel.Core
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CustomInspectorAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class MakeInspectorButtonAttribute : Attribute
	{
		public readonly string label;

		public MakeInspectorButtonAttribute(string label = null)
		{
			this.label = label;
		}
	}
}
