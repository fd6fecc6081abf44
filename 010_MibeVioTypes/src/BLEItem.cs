/*
 * Defines the item contract and a base item whose identity is a BLEItemKey, whose display text and
 * sort order come from its Name, and whose actions are found by reflection on each read. Static
 * GetKey overloads build dotted keys from type names, ids and parent keys. Changing the key or
 * calling Delete only raises events, leaving subscribers to react.
 */
using System;
using System.Collections;

namespace MibeVio.Types
{
	////////////////////
	// Delegates

	public delegate void StateChangedHandler(IBLEItem item);
	public delegate void DeletedHandler(IBLEItem item);
	public delegate void KeyChangedHandler(IBLEItem item, BLEItemKey oldKey, BLEItemKey newKey);


	////////////////////
	// Interface(s)

	public interface IBLEItem
	{
		event StateChangedHandler	StateChanged;
		event DeletedHandler		Deleted;
		event KeyChangedHandler		KeyChanged;
		
		BLEItemKey			Key		{ get; set; }
		BLEItemPropertyString Name	{ get; set; }
		int					State	{ get; }
		ICollection			Actions { get; }
		int GrantStatusCII { get; set; }
		
		void Delete();
	}


	////////////////////
	// Main class(es)

	public class BLEItem : IBLEItem, IComparable
	{
		public event StateChangedHandler StateChanged;
		public event DeletedHandler		 Deleted;
		public event KeyChangedHandler	 KeyChanged;

		public static BLEItemKey GetKey(Type type)
		{
			return new BLEItemKey(type.Name);
		}
		public static BLEItemKey GetKey(Type type, string name)
		{
			// For example, a type named Disk with name 2 gives the key Disk.2; the int overloads
			// format the id the same way.
			return new BLEItemKey(type.Name + "." + name);
		}
		public static BLEItemKey GetKey(Type type, int id)
		{
			return GetKey(type, id.ToString());
		}
		public static BLEItemKey GetKey(string name)
		{
			return new BLEItemKey(name);
		}
		public static BLEItemKey GetKey(int id)
		{
			return GetKey(id.ToString());
		}
		public static BLEItemKey GetKey(BLEItem parent, int id)
		{
			return GetKey(parent, id.ToString());
		}
		public static BLEItemKey GetKey(BLEItem parent, string name)
		{
			// The parent is used only when non-null and its name text is non-empty, compared
			// through the implicit string conversion; otherwise the key is the name alone.
			if (parent != null && "" != parent)
			{
				return GetKey(parent.Key + "." + name);
			}
			return GetKey(name);
		}
		public static BLEItemKey GetKey(BLEItem parent, Type type)
		{
			return GetKey(parent, type.Name);
		}

		public BLEItem(BLEItemKey key)
		{
			this.key	= key;
		}

		private BLEItemKey key;
		private BLEItemPropertyString name = new BLEItemPropertyString("");

		public BLEItemKey Key
		{
			get
			{
				return key;
			}
			set
			{
				// Subscribers receive the old and new key before the field changes; nothing is
				// raised while the current key is null.
				if (KeyChanged != null &&  null != this.key)
				{
					KeyChanged(this, this.key, value);
				}
				key = value;
			}
		}
		
		public int State
		{
			get { return 0; }
		}

		/// <summary>
		/// Get/Set Name
		/// </summary>
		public virtual BLEItemPropertyString Name 
		{
			get
			{
				return this.name;
			}
			set
			{
				name = value;
			}
		}
		/// <summary>
		/// ToString() is overloaded to return the name by default,
		/// this behaviour can be avoided by the use of Object.ToString().
		/// </summary>
		public override string ToString()
		{
			return name.ToString();
		}
		/// <summary>
		/// Cast to a string is handled by ToString
		/// </summary>
		public static implicit operator string(BLEItem item)
		{
			return item.ToString();
		}
		public ICollection Actions
		{
			// Recomputed by reflection on every read, so condition results follow the item's
			// current state.
			get	{ return BLEAction.GetActions(this); }
		}
		public int GrantStatusCII { get; set; }
        public void Delete()
		{
			// Delete removes nothing itself; it only notifies Deleted subscribers.
			if (Deleted != null)
			{
				Deleted(this);
			}
		}
		public int CompareTo(object obj)
		{
			// Sorting is by name text through the string conversion; obj must be a BLEItem or the
			// cast throws.
			BLEItem item2	= (BLEItem) obj;
			return ((string)this.Name).CompareTo((string)item2.Name);
		}
    }
}
