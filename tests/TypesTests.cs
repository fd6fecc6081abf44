/*
 * Exercises the item model on small local types: an item keyed by its type and name, a collection
 * that fills itself, and actions and views declared by attributes. Each test builds its own
 * registry or collection, so none depends on another's state.
 */
using System.Collections;
using System.Linq;
using MibeVio.Types;
using Xunit;

namespace Tests
{
	public class TypesTests
	{
		class Item : BLEItem
		{
			public Item(string name) : base(GetKey(typeof(Item), name)) { Name = new BLEItemPropertyString(name); }

			[BLEAction("Rename")]
			public void Rename() { }

			/// <summary>
			/// Offered only for items that OnlyB accepts, so GetActions lists Remove for the item
			/// named b and not for a.
			/// </summary>
			[BLEAction("Remove", typeof(OnlyB))]
			public void Remove() { }
		}

		class OnlyB : IBLEActionCondition
		{
			public bool Check(IBLEItem item) { return item.Name.ToString() == "b"; }
		}

		class Items : BLEItemCollection
		{
			public Items() : base(GetKey("Items")) { }
			/// <summary>
			/// Adds in the order c, a, b, yet the test expects enumeration as a, b, c, so the
			/// collection keeps its items sorted by name.
			/// </summary>
			protected override bool InitializeCollection()
			{
				AddItem(new Item("c"));
				AddItem(new Item("a"));
				AddItem(new Item("b"));
				return true;
			}
		}

		class Module : BLE
		{
			[BLEView("Items")]
			public Items Items { get { return null; } }
		}

		[Fact]
		public void ItemsAreRegisteredAndFoundByKeyUntilDeleted()
		{
			BLE ble = new BLE();
			Item item = new Item("a");
			ble.Register(item);
			Assert.Same(item, ble.GetItem(BLEItem.GetKey(typeof(Item), "a")));
			item.Delete();
			Assert.False(ble.Contains(item.Key));
		}

		// A changed key (a renamed workgroup) moves its item and the items under it, by the key's start only.
		[Fact]
		public void ChangedKeyMovesTheItemsUnderItOnly()
		{
			BLE ble = new BLE();
			Item a = new Item("a"), ab = new Item("ab"), item = new Item("item");
			foreach (Item registered in new[] { a, ab, item })
				ble.Register(registered);
			// Only a moves to item.z; ab shares the same starting letters but keeps item.ab.
			ble.ChangeKey(BLEItem.GetKey("item.a"), BLEItem.GetKey("item.z"));
			Assert.Same(a, ble.GetItem(BLEItem.GetKey("item.z")));
			Assert.Same(ab, ble.GetItem(BLEItem.GetKey("item.ab")));
			// The item named item is found afterwards under thing.item.
			ble.ChangeKey(BLEItem.GetKey("item"), BLEItem.GetKey("thing"));
			Assert.Same(item, ble.GetItem(BLEItem.GetKey("thing.item")));
		}

		[Fact]
		public void CollectionIsSortedFoundByNameAndRaisesAddRemove()
		{
			Items items = new Items();
			Assert.Equal(new[] { "a", "b", "c" }, items.Cast<IBLEItem>().Select(i => i.Name.ToString()));
			// Looking up B finds the item named b, so the name match ignores case.
			IBLEItem b = (IBLEItem)BLEItemCollection.Find(items, new FindByName("B"));
			Assert.Equal("b", b.Name.ToString());

			int added = 0, removed = 0;
			items.ItemAdded += (o, i) => added++;
			items.ItemRemoved += (o, i) => removed++;
			items.AddItem(new Item("d"));
			b.Delete();
			Assert.Equal(1, added);
			Assert.Equal(1, removed);
			// Sorted here because only the set of names is checked after the add and the delete,
			// not their order.
			Assert.Equal(new[] { "a", "c", "d" }, items.Cast<IBLEItem>().Select(i => i.Name.ToString()).OrderBy(s => s));
		}

		[Fact]
		public void ActionsAndViewsAreReadFromAttributes()
		{
			Assert.Equal(new[] { "Rename" }, BLEAction.GetActions(new Item("a")).Select(a => a.Key));
			Assert.Equal(new[] { "Remove", "Rename" }, BLEAction.GetActions(new Item("b")).Select(a => a.Key).OrderBy(k => k));
			Assert.Equal("Items", new Module().Views.Single().Name);
		}
	}
}
