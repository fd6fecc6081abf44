using System;

namespace fenvatec.Controls
{
	/// <summary>
	/// Marks a control field with the function the logged user must be allowed to run; the action
	/// window enables the control only for a user who has that right.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class RestrictedAccessControl : Attribute
	{
		private int function;

		public RestrictedAccessControl(int function)
		{
			this.function = function;
		}

		public int Function
		{
			get
			{
				return function;
			}
		}
	}
}
