/*
 * Holds a registry of items keyed by the lowercased string of their key, plus linked tasks and
 * linked instances kept in arrays. Register adds an item once and hooks its Deleted event, which
 * takes the item out again. ChangeKey renames an item and every item below it in the dotted key
 * hierarchy. Indicators and Views are found by reflection over the public members of the runtime
 * type, so a subclass declares them with attributes.
 */
using System;
using System.Collections;
using System.IO;

namespace MibeVio.Types
{
	public class BLE
	{
		public BLE()
		{
			htBleItems = new Hashtable();
		}

		private BLEShortcut[]	linkedTasks;
		private IBLE[]			linkedMibeVio;
		/// <summary>
		/// Keys are the ToString of BLEItemKey, which is already lowercased, so lookups ignore
		/// case.
		/// </summary>
		private Hashtable		htBleItems;

		public bool Contains(BLEItemKey key)
		{
			return htBleItems.Contains(key.ToString());
		}
		public IBLEItem GetItem(BLEItemKey key)
		{
			if (htBleItems.Contains(key.ToString()))
			{
				return (IBLEItem)htBleItems[key.ToString()];
			}
			return null;
		}

		public void Register(IBLEItem item)
		{
			// A second item with the same key is ignored: the first stays registered and no second
			// Deleted handler is added.
			if (!htBleItems.Contains(item.Key.ToString()))
			{
                htBleItems[item.Key.ToString()] = item;
				item.Deleted += new DeletedHandler(item_Deleted);
			}
		}

		private void item_Deleted(IBLEItem item)
		{
			if (htBleItems.Contains(item.Key.ToString()))
			{
				// Unhooking before removal means a later Deleted from the same object does nothing
				// here.
				item.Deleted -= new DeletedHandler(item_Deleted);
				htBleItems.Remove(item.Key.ToString());
				item = null;
			}
		}

		/// <summary>
		/// Get a unique identifier for the implemeting class BLE.
		/// </summary>
		public string Key
		{
			get
			{
				return GetType().FullName;
			}
		}

		public BLEShortcut[] LinkedTasks
		{
			get	{	return linkedTasks;	}
		}
		public void AddLinkedTask(BLEShortcut shortcut)
		{
			// Grows the array by exactly one slot per call, copying the old entries; it stays null
			// until the first add.
			int numberOfItems		 = linkedTasks == null ? 0 : linkedTasks.GetLength(0);
			BLEShortcut[] tmpMibeVio	 = new BLEShortcut[numberOfItems + 1];
			if (linkedTasks != null)
			{
				linkedTasks.CopyTo(tmpMibeVio, 0);
			}
			tmpMibeVio[numberOfItems]	 = shortcut;
			linkedTasks				 = tmpMibeVio;
		}

		public BLEIndicator[] Indicators
		{
			get
			{
				ArrayList indicators = new ArrayList();
				foreach(System.Reflection.MemberInfo member in GetType().GetMembers())
				{
					object[] attributes = member.GetCustomAttributes(false);
					if (attributes.Length > 0)
					{
						foreach (object attribute in attributes)
						{
							// This is an exact type match, so an attribute derived from
							// BLEIndicator is not picked up.
							if (attribute.GetType().Equals(typeof(BLEIndicator)))
							{
								BLEIndicator ind	= (BLEIndicator) attribute;
								// The attribute instance is told which member carries it;
								// GetCustomAttributes returns new instances on each call, so this
								// is set again on every read.
								ind.MemberName		= member.Name;
								indicators.Add(ind);
							}
						}
					}
				}
				BLEIndicator[] inds = new BLEIndicator[indicators.Count];
				indicators.CopyTo(inds);
				return inds;
			}
		}

		public BLEView[] Views
		{
			get
			{
				ArrayList views = new ArrayList();
				foreach(System.Reflection.MemberInfo member in GetType().GetMembers())
				{
					object[] attributes = member.GetCustomAttributes(false);
					if (attributes.Length > 0)
					{
						foreach (object attribute in attributes)
						{
							if (attribute.GetType().Equals(typeof(BLEView)))
							{
								BLEView viewAttribute	= (BLEView) attribute;
								viewAttribute.MemberInfo= member;
								views.Add(viewAttribute);
							}
						}
					}
				}
				BLEView[] retviews = new BLEView[views.Count];
				views.CopyTo(retviews);
				return retviews;
			}
		}

		/// <summary>
		/// Get the MibeVio we are linked to.
		/// </summary>
		public IBLE[] LinkedMibeVio
		{
			get { return linkedMibeVio; }
		}
		public void AddLinkedBLE(IBLE ble)
		{
			int numberOfItems		 = linkedMibeVio == null ? 0 : linkedMibeVio.GetLength(0);
			IBLE[] tmpMibeVio			 = new IBLE[numberOfItems + 1];
			if (linkedMibeVio != null)
			{
				linkedMibeVio.CopyTo(tmpMibeVio, 0);
			}
			tmpMibeVio[numberOfItems]	 = ble;
			linkedMibeVio				 = tmpMibeVio;
		}
		public void RefreshLinkedMibeVio()
		{
			// With nothing linked this is a no-op.
			if (linkedMibeVio == null)
			{
				return;
			}
			foreach(IBLE ble in linkedMibeVio)
			{
				ble.Refresh();
			}
		}
		private void TraceKeys(string message)
		{
			using (StreamWriter sw = new StreamWriter(Path.GetTempPath() + "fenvatec.log", true))
			{
				sw.WriteLine(message);
				
				IDictionaryEnumerator myEnumerator = htBleItems.GetEnumerator();
				while ( myEnumerator.MoveNext() )
				sw.WriteLine("{0}", myEnumerator.Key);
				sw.Close();
			}
		}
		public void ChangeKey(BLEItemKey oldKey, BLEItemKey newKey)
		{
			ArrayList alItems = new ArrayList();

			// Matches are collected first and moved in a second loop, because a Hashtable cannot
			// be changed while it is being enumerated.
			foreach (DictionaryEntry de in htBleItems)
			{
				string key	   = de.Key.ToString();
				IBLEItem item = (IBLEItem) de.Value;
				// The dot test keeps siblings out: with old key "a.b", both "a.b" and "a.b.x"
				// match but "a.bc" does not.
				if (key == oldKey.ToString() || key.StartsWith(oldKey.ToString() + "."))
				{
					alItems.Add(de);
				}
			}

			foreach (DictionaryEntry de in alItems)
			{
				string key	   = de.Key.ToString();
				IBLEItem item = (IBLEItem) de.Value;
				htBleItems.Remove(key);

				// Keeps the tail after the old prefix: with old "a.b" and new "a.c", the key
				// "a.b.x" becomes "a.c.x".
				key = newKey.ToString() + key.Substring(oldKey.ToString().Length);
				htBleItems[key] = item;
				
				item.Key = BLEItem.GetKey(key);
			}
		}
	}
}
