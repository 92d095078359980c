/*
 * Declares an attribute for assemblies, usable many times, whose constructor ignores its name.
 */
using System;

namespace vc.cppcli.attributes
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
