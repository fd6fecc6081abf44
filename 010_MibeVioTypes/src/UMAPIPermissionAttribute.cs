/*
 * Tags a method or property with an integer function code; AllowMultiple lets one member carry
 * several codes.
 */
using System;

namespace MibeVio.Types
{
	[AttributeUsage
		(AttributeTargets.Method | AttributeTargets.Property,
		 AllowMultiple=true)]
	public class UMAPIPermissionAttribute : Attribute
	{
		public UMAPIPermissionAttribute(int umapiFunctionCode)
		{
			this.umapiFunctionCode = umapiFunctionCode;
		}

		private int umapiFunctionCode;

		public int UmapiFunctionCode
		{
			get { return umapiFunctionCode; }
		}
	}
}
