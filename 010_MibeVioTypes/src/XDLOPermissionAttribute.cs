/*
 * A marker attribute for methods or properties carrying no data.
 */
using System;

namespace MibeVio.Types
{
	[AttributeUsage
		(AttributeTargets.Method | AttributeTargets.Property)]
	public class XDLOPermissionAttribute : Attribute
	{
		public XDLOPermissionAttribute()
		{
		}

	}
}
