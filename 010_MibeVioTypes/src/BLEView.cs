/*
 * Marks a property as a named view; MemberInfo starts null and is only set from outside the
 * attribute.
 */
using System;
using System.Reflection;

namespace MibeVio.Types
{
	[AttributeUsage(AttributeTargets.Property)]
	public class BLEView : Attribute
	{
		public BLEView(string name)
		{
			this.name	 = name;
		}

		private string name;
        private MemberInfo memberInfo;

		public string Name
		{
			get		{ return name;		}
		}
        public MemberInfo MemberInfo
        {
            get { return memberInfo; }
            set { memberInfo = value; }
        }
	}
}
