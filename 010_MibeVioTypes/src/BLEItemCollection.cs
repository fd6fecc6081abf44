/*
 * Keeps IBLEItem children in an ordered list and in a key-indexed table that are updated together.
 * It loads them lazily: most readers call CheckIsCollectionInitialized, which runs the subclass's
 * InitializeCollection and then sorts the list by name. AddItem and RemoveItem keep both stores in
 * step, raise ItemAdded and ItemRemoved, follow key changes and drop an item when it reports
 * Deleted. Delete tears down every child and then reports its own deletion. The filters pick the
 * first element whose named property, read by reflection, equals a string ignoring case.
 */
using System;
using System.Collections;
using System.Reflection;
using log4net;

namespace MibeVio.Types
{
	////////////////////
	// Delegates

	public delegate void ItemAddedHandler(IBLEItem owner, IBLEItem item);
	public delegate void ItemRemovedHandler(IBLEItem owner, IBLEItem item);


	////////////////////
	// Interface(s)

	public interface IBLEItemCollection
	{
		event ItemAddedHandler		 ItemAdded;
		event ItemRemovedHandler	 ItemRemoved;

		void CheckIsCollectionInitialized();
		void Delete();
	}

	public abstract class CollectionFilter
	{
		public abstract bool Match(object o);
	}
    public class FindByProperty : CollectionFilter
    {
        private string property;
        private string value;
        public FindByProperty(string property, string value)
        {
            this.property = property;
            this.value = value;
        }

        public override bool Match(object o)
        {
            // Reads the property by name through reflection, so it works on any type with a public
            // property of that name.
            object reqString = o.GetType().
                    InvokeMember(property, BindingFlags.GetProperty, null, o, new object[] { });
            // Compares the property's ToString, so a Name of "Admin" matches the value "admin".
            if (new CaseInsensitiveComparer().Compare(value, reqString.ToString()) == 0)
            {
                return true;
            }
            return false;
        }
    }
    public class FindByName : FindByProperty
    {
        public FindByName(string name) : base("Name", name)
        {
        }
    }

	////////////////////
	// Main class(es)

	public class BLEItemCollection : BLEItem, ICollection, IBLEItemCollection
	{
		public class BLEItemComparer : IComparer
		{
			public BLEItemComparer() {}
			/// <summary>
			/// The arguments are swapped into item1 and item2 and swapped back in the call, so the
			/// net result orders x before y by ascending name, ignoring case.
			/// </summary>
			int IComparer.Compare(Object x, Object y)
			{
				BLEItem item1	= (BLEItem) y;
				BLEItem item2	= (BLEItem) x;
				return new CaseInsensitiveComparer().Compare(
					item2.Name.ToString(),
					item1.Name.ToString());
			}
		}
		// Events
		public event StateChangedHandler StateChanged;
		public event DeletedHandler		 Deleted;
		public event ItemAddedHandler	 ItemAdded;
		public event ItemRemovedHandler	 ItemRemoved;

		/// <summary>
		/// Get a reference to the logger for the current class/member.
		/// </summary>
		private static readonly ILog log =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public BLEItemCollection(BLEItemKey key) : base(key)
		{
			items		= new ArrayList();
			dictionary	= new Hashtable();
		}

		/// <summary>
		/// False until InitializeCollection succeeds; ClearCollection, DeleteItems and
		/// RefreshCollection reset it to force a reload.
		/// </summary>
		private bool	 isCollectionInitialized	= false;
		private bool	 isCollectionSorted			= false;
        private Hashtable dictionary;
		protected ArrayList items;
		/// <summary>
		/// While set, Count returns the current list without loading it, so teardown does not read
		/// the backing data.
		/// </summary>
		protected bool isDeleteInProgress = false;

		public IBLEItem this[BLEItemKey key]
		{
			get
			{
				CheckIsCollectionInitialized();
				return InnerGetItem(key);
			}
			// The setter changes nothing unless the key is already present, and it does not load
			// the collection first; the value is stored under the given key whatever its own key
			// is.
			set
			{
				IBLEItem item = InnerGetItem(key);
				if (item != null)
				{
					items[items.IndexOf(item)] = value;
					dictionary[(string)key] = value;
				}
			}
		}
		public virtual IBLEItem this[int index]
		{
			get
			{
				CheckIsCollectionInitialized();
				return (IBLEItem) items[index];
			}
		}
		public bool Contains(BLEItemKey key)
		{
			// Unlike GetItem, this does not load the collection, so it returns false before the
			// first load.
			return InnerGetItem(key) != null;
		}
		public IBLEItem GetItem(BLEItemKey key)
		{
			CheckIsCollectionInitialized();
			return InnerGetItem(key);
		}
		private IBLEItem InnerGetItem(BLEItemKey key)
		{
			return (IBLEItem) dictionary[(string)key];
		}
		public void RemoveItem(IBLEItem itemToRemove)
		{
			if (dictionary.Contains((string)itemToRemove.Key))
			{
				dictionary.Remove((string)itemToRemove.Key);
				for (int i=0; i<Count; i++)
				{
					// Uses BLEItemKey equality, which compares the lowercased strings.
					if (((IBLEItem) items[i]).Key == itemToRemove.Key)
					{
						items.RemoveAt(i);
						itemToRemove.KeyChanged -= new KeyChangedHandler(ItemKeyChanged);
						// ItemRemoved is raised only when the key was present, after the item has
						// left both stores.
						if (ItemRemoved != null)
						{
							ItemRemoved(this, itemToRemove);
						}
						break;
					}
				}
			}
		}
		public void ClearCollection()
		{
			for (int i=0; i<Count; i++)
			{
				IBLEItem item = (IBLEItem) items[i];
				item.KeyChanged -= new KeyChangedHandler(ItemKeyChanged);
				if (ItemRemoved != null)
				{
					ItemRemoved(this, item);
				}
			}
			items.Clear();
			dictionary.Clear();

			// Clearing the flags makes the next read reload from InitializeCollection.
			isCollectionInitialized	 = false;
			isCollectionSorted		 = false;
		}
		public bool IsCollectionInitialized
		{
			get { return isCollectionInitialized; }
		}
		public void RefreshCollection()
		{
			if (isCollectionInitialized)
			{
				// Only an already loaded collection is reloaded. Items already held keep their
				// place, and AddItem skips keys it already has, so a refresh adds only new keys
				// and raises ItemAdded only for them.
				isCollectionInitialized = false;
				CheckIsCollectionInitialized();
			}
		}
		private void ItemKeyChanged(IBLEItem item, BLEItemKey oldKey, BLEItemKey newKey)
		{
			dictionary.Remove(oldKey.ToString());
			dictionary[newKey.ToString()] = item;
		}
		public void AddItem(IBLEItem itemToAdd)
		{
			// A duplicate key is ignored silently and raises no event.
			if (!dictionary.Contains((string)itemToAdd.Key))
			{
				dictionary[(string)itemToAdd.Key] = itemToAdd;
				items.Add(itemToAdd);
				isCollectionSorted = false;

				// The KeyChanged hook keeps the table in step when an item is renamed (see
				// ItemKeyChanged).
				itemToAdd.KeyChanged += new KeyChangedHandler(ItemKeyChanged);
				if (ItemAdded != null)
				{
					ItemAdded(this, itemToAdd);
				}
				// Deleted is hooked after ItemAdded is raised; when it fires, item_Deleted unhooks
				// it and removes the item.
				itemToAdd.Deleted += new DeletedHandler(item_Deleted);
			}
		}
		public void LoadItems(ItemAddedHandler itemAdded)
		{
			// The handler is set only when none is subscribed yet, and it hears nothing unless the
			// collection was already loaded, because RefreshCollection reloads only then.
			if (ItemAdded == null) ItemAdded = itemAdded;
			RefreshCollection();
		}
		public void DeleteItems()
		{
			if (Count > 0)
			{
				// The loop advances only because each child's Delete raises Deleted, which
				// item_Deleted turns into RemoveItem and so takes the child out of items.
				while(items.Count > 0)
				{
					// The items held, without reading the collection first: what it stands for may be gone already.
					IBLEItem item = (IBLEItem) items[0];
					if (item is IBLEItemCollection)
					{
						((IBLEItemCollection) item).Delete();
					}
					else
					{
						item.Delete();
					}
				}
				items.Clear();
				isCollectionInitialized	 = false;
				isCollectionSorted		 = false;
			}
		}
		public virtual void SortItems()
		{
			if (!isCollectionSorted)
			{
				// Sorts only the list; the table is keyed by name and is unaffected.
				items.Sort(new BLEItemComparer());
				isCollectionSorted = true;
			}
		}
		private void item_Deleted(IBLEItem item)
		{
			item.Deleted -= new DeletedHandler(item_Deleted);
			RemoveItem(item);
		}
		public void Delete()
		{
			// Set around the teardown so that Count, which DeleteItems uses, does not start a
			// load.
			isDeleteInProgress = true;
			DeleteItems();
			if (Deleted != null)
			{
				Deleted(this);
			}
			isDeleteInProgress = false;
		}

		#region ICollection Members

		public int Count
		{
			get
			{
				if (!isDeleteInProgress)
				{
					CheckIsCollectionInitialized();
				}
				return items != null ? items.Count : 0;
			}
		}

		bool ICollection.IsSynchronized 
		{
			get
			{
				return false;
			}
		}

		object ICollection.SyncRoot 
		{
			get
			{
				return this;
			}
		}
    
		void ICollection.CopyTo(System.Array myArr, int index)
		{
            // Writes from index upward, one slot per item; the cast expects every item to be a
            // BLEItem.
            foreach(BLEItem i in items)
			{
				myArr.SetValue((object)i, index);
				index++;
			}
		}
		protected virtual bool InitializeCollection()
		{
			return true;
		}
		public void CheckIsCollectionInitialized()
		{
			if (!isCollectionInitialized)
			{
				// A false result leaves the flag unset, so the next access tries to load again.
				isCollectionInitialized	 = InitializeCollection();
				isCollectionSorted		 = false;
				SortItems();
			}
		}
		#endregion

		#region IEnumerable implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			CheckIsCollectionInitialized();
			return new BLEItemCollectionEnumerator(items);
		}

		#endregion
		/// <summary>
		/// Returns the first element the filter accepts, or null; enumerating a BLEItemCollection
		/// loads it first.
		/// </summary>
		public static object Find(ICollection collection, CollectionFilter f)
		{
			foreach (object o in collection)
			{
				if (f.Match(o)) return o;
			}
			return null;
		}
	}

	public class BLEItemCollectionEnumerator : IEnumerator 
	{
		private ArrayList itemArray;
		
		private int cursor;

		public BLEItemCollectionEnumerator(ArrayList itemArray)
		{
			this.itemArray = itemArray;
			cursor = -1;
		}

		#region IEnumerator Members
		void IEnumerator.Reset()
		{
			cursor = -1;
		}

		bool IEnumerator.MoveNext()
		{
			// The cursor stops at Count, so MoveNext keeps returning false after the end; the list
			// is read live, not copied.
			if (cursor < itemArray.Count)
			{
				cursor++;
			}
			return cursor == itemArray.Count ? false : true;
		}

		object IEnumerator.Current 
		{
			get 
			{
				// Current throws before the first MoveNext and after the end.
				if ( cursor < 0 || cursor == itemArray.Count) 
					throw new System.InvalidOperationException();
				else 
				{
					return itemArray[cursor];
				}
			}
		}
		#endregion
	}
}
