/*
 * Tags methods with an action key and, through reflection, gathers the tagged members of an item's
 * runtime type that pass an optional condition. A condition type implementing IBLEActionCondition
 * decides whether the action shows, and if it also implements IBLEActionMultipleForms it supplies
 * a key suffix read back through KeyExt.
 */
using System;
using System.Collections;
using System.Reflection;

namespace MibeVio.Types
{
	public interface IBLEActionMultipleForms
	{
		string	GetActionKeyExtension(IBLEItem item);
	}
	public interface IBLEActionCondition
	{
		bool	Check(IBLEItem item);
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class BLEAction : Attribute
	{
		public BLEAction(string key)
		{
			this.key = key;
		}
		public BLEAction(string key, Type typeofCondition)
		{
			this.key	 = key;
			this.typeofCondition = typeofCondition;
		}

		private string key;
		private string keyExt;
		private Type typeofCondition = null;
		private MemberInfo memberInfo;

		public string Key
		{
			get { return key; }
		}
		public string KeyExt
		{
			get { return keyExt != null ? keyExt : ""; }
			set { keyExt = value; }
		}
		public bool MatchCondition(IBLEItem item)
		{
			bool show = true;
			// A new condition object is created on every check, so the condition type needs a
			// public parameterless constructor; a condition type not implementing
			// IBLEActionCondition leaves the action shown.
			if (null != typeofCondition)
			{
				System.Object obj = System.Activator.CreateInstance(typeofCondition);
				if (obj is IBLEActionCondition)
				{
					show = ((IBLEActionCondition)obj).Check(item);
					if (show && obj is IBLEActionMultipleForms)
					{
						IBLEActionMultipleForms f = (IBLEActionMultipleForms)obj;
						this.keyExt = f.GetActionKeyExtension(item);
					}
				}
			}
			return show;
		}
		public MemberInfo MemberInfo
		{
			get { return memberInfo; }
			set { memberInfo = value; }
		}
		public static BLEAction[] GetActions(IBLEItem item)
		{
			ArrayList al	 = new ArrayList();
			foreach(MemberInfo member in item.GetType().GetMembers()) 
			{
				object[] attributes = member.GetCustomAttributes(false);
				foreach (object attribute in attributes)
				{
					if (attribute is BLEAction)
					{
						BLEAction action = (BLEAction) attribute;
						// MemberInfo is set before the condition runs, so each returned action
						// records the member it was found on.
						action.MemberInfo = member;
						if (action.MatchCondition(item))
						{
							al.Add(action);
						}
					}
				}
			}
			BLEAction[] actions = new BLEAction[al.Count];
			al.CopyTo(actions);
			return actions;
		}
	}
}
