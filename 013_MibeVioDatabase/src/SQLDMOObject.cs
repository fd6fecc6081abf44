/*
 * Wraps one COM object and reaches its members by name at run time through reflection, so no
 * SQL-DMO type library is referenced. Getters that yield other COM objects wrap them in turn, so a
 * chain such as Databases.Item(name).FileGroups stays in wrappers. A null result gives a null
 * wrapper that callers can test for. Add goes the other way and unwraps its argument before
 * passing it to COM.
 */
using System;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// Late-bound SQL-DMO object (COM): each property and method is forwarded by name.
	/// CreateObject returns null where the ProgID is not registered (no SQL-DMO on the machine).
	/// </summary>
	public class SQLDMOObject
	{
		private object dmo;

		private SQLDMOObject(object dmo)
		{
			this.dmo = dmo;
		}

		public static SQLDMOObject CreateObject(string progId)
		{
			Type type;
			// Without throwOnError, this overload returns null for an unregistered ProgID rather
			// than throwing.
			try { type = Type.GetTypeFromProgID(progId); }
			catch (NotImplementedException) { type = null; }	// no COM registry (Mono): as where SQL-DMO is not installed
			// Creating the instance starts the COM object; failures there are not caught here.
			return type == null ? null : new SQLDMOObject(Activator.CreateInstance(type));
		}

		private static SQLDMOObject Wrap(object o)
		{
			// Null maps to null, so a missing sub-object is seen as null rather than as a wrapper
			// around nothing.
			return o == null ? null : new SQLDMOObject(o);
		}

		public object Invoke(string name, object[] args)
		{
			// Members are resolved on every call, so a misspelt name fails only when it is
			// reached.
			return dmo.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, dmo, args);
		}

		private object Get(string name)
		{
			return dmo.GetType().InvokeMember(name, BindingFlags.GetProperty, null, dmo, null);
		}

		private void Set(string name, object value)
		{
			dmo.GetType().InvokeMember(name, BindingFlags.SetProperty, null, dmo, new object[] { value });
		}

		private object Unwrap(object o)
		{
			SQLDMOObject wrapper = o as SQLDMOObject;
			return wrapper != null ? wrapper.dmo : o;
		}

		/// <summary>
		/// Typed getters cast the returned value directly, so a value of another type from COM
		/// throws InvalidCastException; the object-typed getters hand back whatever COM returns.
		/// </summary>
		public bool LoginSecure { get { return (bool)Get("LoginSecure"); } set { Set("LoginSecure", value); } }
		public object ConnectionID { get { return Get("ConnectionID"); } }
		public object Issysadmin { get { return Get("Issysadmin"); } }
		public object Isdb_owner { get { return Get("Isdb_owner"); } }
		/// <summary>
		/// Collection and sub-object properties are wrapped, so their own members go through the
		/// same forwarding.
		/// </summary>
		public SQLDMOObject Databases { get { return Wrap(Get("Databases")); } }
		public SQLDMOObject FileGroups { get { return Wrap(Get("FileGroups")); } }
		public SQLDMOObject DBFiles { get { return Wrap(Get("DBFiles")); } }
		public SQLDMOObject TransactionLog { get { return Wrap(Get("TransactionLog")); } }
		public SQLDMOObject LogFiles { get { return Wrap(Get("LogFiles")); } }
		public SQLDMOObject Logins { get { return Wrap(Get("Logins")); } }
		public SQLDMOObject DatabaseRoles { get { return Wrap(Get("DatabaseRoles")); } }
		public SQLDMOObject Users { get { return Wrap(Get("Users")); } }
		public SQLDMOObject Registry { get { return Wrap(Get("Registry")); } }
		public string SQLDataRoot { get { return (string)Get("SQLDataRoot"); } }
		public string Name { get { return (string)Get("Name"); } set { Set("Name", value); } }
		public int Count { get { return (int)Get("Count"); } }
		public object Rows { get { return Get("Rows"); } }
		public object Login { get { return Get("Login"); } }
		public object Collation { get { return Get("Collation"); } set { Set("Collation", value); } }
		public object Size { get { return Get("Size"); } set { Set("Size", value); } }
		public object PhysicalName { get { return Get("PhysicalName"); } set { Set("PhysicalName", value); } }
		public object PrimaryFile { get { return Get("PrimaryFile"); } set { Set("PrimaryFile", value); } }
		public object FileGrowthType { get { return Get("FileGrowthType"); } set { Set("FileGrowthType", value); } }
		public object FileGrowth { get { return Get("FileGrowth"); } set { Set("FileGrowth", value); } }

		public void Connect(string server, string login, string password) { Invoke("Connect", new object[] { server, login, password }); }
		public void Close() { Invoke("Close", null); }
		/// <summary>
		/// The index is passed through as given, so either a name or a number reaches the COM Item
		/// method unchanged.
		/// </summary>
		public SQLDMOObject Item(object index) { return Wrap(Invoke("Item", new object[] { index })); }
		public SQLDMOObject Item(object index, object owner) { return Wrap(Invoke("Item", new object[] { index, owner })); }
		public SQLDMOObject ListAvailableSQLServers() { return Wrap(Invoke("ListAvailableSQLServers", null)); }
		public SQLDMOObject ListCollations() { return Wrap(Invoke("ListCollations", null)); }
		public SQLDMOObject EnumDatabaseRoleMember() { return Wrap(Invoke("EnumDatabaseRoleMember", null)); }
		public object IsPackage() { return Invoke("IsPackage", null); }
		public object GetColumnString(int row, int column) { return Invoke("GetColumnString", new object[] { row, column }); }
		/// <summary>
		/// Unwrap hands COM the underlying object; a value that is not a wrapper is passed as it
		/// is.
		/// </summary>
		public void Add(SQLDMOObject item) { Invoke("Add", new object[] { Unwrap(item) }); }

		public override string ToString()
		{
			// Forwards to the wrapped object's own ToString.
			return dmo.ToString();
		}
	}
}
