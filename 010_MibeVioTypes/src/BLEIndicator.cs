/*
 * Marks a property as an indicator with a display name; MemberName starts null and is only set
 * from outside the attribute.
 */
using System;

namespace MibeVio.Types
{
	public delegate void IndicatorChangedHandler(BLEIndicator indicator);

	[AttributeUsage(AttributeTargets.Property)]
	public class BLEIndicator : Attribute
	{
		public BLEIndicator(string name)
		{
			m_name = name;
		}
		
		private string m_name;
		private string m_memberName;

		public string Name
		{
			get { return m_name; }
		}
		
		public string MemberName
		{
			get { return m_memberName; }
			set { m_memberName = value; }
		}
	}
}
