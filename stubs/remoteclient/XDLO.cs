// Stand-in for the data-link service XDLO (the rem_client / xdlo_com COM server and its Windows service
// "XDLO.Service"): workgroups with their NT accounts and data links, the links' DB accounts and the NT
// accounts these reference, kept in one XML file named by the setting HKLM\SOFTWARE\RALDEVIO\XDLO "Store"
// and shared by every program of the machine. GetRemoteXDLO reads the file, Update writes it back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace remoteclient
{
    public class CDComXDLO : DComXDLO
    {
        public IXDLOCOM GetRemoteXDLO()
        {
            return XDLOStore.Load();
        }

        // The host that administers the service: from the setting "AdminHost".
        public string AdminHost
        {
            get { return XDLOStore.Setting("AdminHost"); }
        }

        public void Update(IXDLOCOM pXDLO)
        {
            ((XDLOStore)pXDLO).Save();
        }

        // These raise the DCOM call security of the real server's objects; in process there is none to raise.
        public void DBAccountIncreaseSecurity(IDBAccount pDBAccount) { }
        public void DBAccountsIncreaseSecurity(IDBAccounts pDBAccounts) { }
        public void DataLinkIncreaseSecurity(IDataLink pDataLink) { }
        public void DataLinksIncreaseSecurity(IDataLinks pDataLinks) { }
    }

    public class CDComXDLOClass : CDComXDLO
    {
    }

    [XmlRoot("XDLO")]
    public class XDLOStore : IXDLOCOM
    {
        [XmlElement("Workgroup")]
        public List<XDLOGroup> Groups = new List<XDLOGroup>();

        private string path;
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(XDLOStore));

        internal static string Setting(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
            {
                object value = key == null ? null : key.GetValue(name);
                if (value == null)
                    throw new COMException("The data-link service setting HKLM\\SOFTWARE\\RALDEVIO\\XDLO " + name + " is not set.");
                return value.ToString();
            }
        }

        // The NT account of this process, named as BLEDatabase.LoggedUserNTAccount names it.
        internal static string ClientNTAccount
        {
            get
            {
                if (String.Compare(Environment.MachineName, Environment.UserDomainName, true) == 0)
                    return Environment.UserName;
                return Environment.UserDomainName + "\\" + Environment.UserName;
            }
        }

        internal static XDLOStore Load()
        {
            string path = Setting("Store");
            XDLOStore store = new XDLOStore();
            lock (serializer)
            {
                if (File.Exists(path))
                    using (FileStream file = File.OpenRead(path))
                        store = (XDLOStore)serializer.Deserialize(file);
            }
            store.path = path;
            return store;
        }

        // Written beside the store, then put in its place, so that no program reads a half-written file. The references
        // to an NT account that no workgroup holds any more (removed alone or with its workgroup) go with it: the
        // callers that remove one drop them from their own items only (MibeVio.Database BLEItemNTAccount.Remove).
        internal void Save()
        {
            foreach (XDLOGroup group in Groups)
                foreach (XDLOLink link in group.DataLinks)
                    foreach (XDLODBAccount account in link.DBAccounts)
                        account.References.RemoveAll(r => !Groups.Exists(g => g.FindNT(r.Name) != null));
            lock (serializer)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                string temp = path + "." + Guid.NewGuid().ToString("N");
                using (FileStream file = File.Create(temp))
                    serializer.Serialize(file, this);
                if (File.Exists(path))
                    File.Replace(temp, path, null);
                else
                    File.Move(temp, path);
            }
        }

        public IDataLinksGroups GetDLGroups()
        {
            return new XDLOGroups(Groups);
        }

        public IDataLinksGroups GetUserDLGroups(string bstrNTAccount)
        {
            return new XDLOGroups(Groups.FindAll(g => g.FindNT(bstrNTAccount) != null));
        }

        public string LocalAdministratorsGroupName
        {
            get { return "Administrators"; }
        }

        // Write access in a workgroup relates the client to the configuration login (data-link administration);
        // an account in no workgroup is available for one.
        public enNTAccountStatus ClientNTAccountStatus
        {
            get
            {
                XDLOGroups groups = new XDLOGroups(Groups);
                if (groups.IsNTUserGrantedToWrite(ClientNTAccount) == 0)
                    return enNTAccountStatus.clientIsRelatedToConfigurationLogin;
                return groups.GetByLoggedNTUser(ClientNTAccount) == null ? enNTAccountStatus.AVAILABLE : enNTAccountStatus.clientIsNotRelatedToConfigurationLogin;
            }
        }
    }

    public abstract class XDLOItem
    {
        [XmlAttribute]
        public string Name { get; set; }
    }

    // A collection of the service: items from 1 to Count, names compared as Windows compares account names.
    internal class XDLOList<T, TI> : IEnumerable where T : XDLOItem, TI
    {
        internal readonly List<T> items;

        internal XDLOList(List<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public TI this[int Index]
        {
            get { return items[Index - 1]; }
        }

        public TI Find(string bstrName)
        {
            return items.Find(i => String.Equals(i.Name, bstrName, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(string bstrName)
        {
            if (items.RemoveAll(i => String.Equals(i.Name, bstrName, StringComparison.OrdinalIgnoreCase)) == 0)
                throw new COMException(bstrName + " does not exist.");
        }

        protected TI Add(T item)
        {
            if (Find(item.Name) != null)
                throw new COMException(item.Name + " already exists.");
            items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class XDLOGroup : XDLOItem, IDataLinksGroup
    {
        [XmlElement("NTAccount")]
        public List<XDLONTAccount> NTAccounts = new List<XDLONTAccount>();
        [XmlElement("DataLink")]
        public List<XDLOLink> DataLinks = new List<XDLOLink>();

        public IDataLinks GetDataLinks()
        {
            return new XDLOLinks(DataLinks);
        }

        public INTAccounts GetNTAccounts()
        {
            return new XDLONTAccounts(NTAccounts);
        }

        internal XDLONTAccount FindNT(string name)
        {
            return (XDLONTAccount)GetNTAccounts().Find(name);
        }
    }

    internal class XDLOGroups : XDLOList<XDLOGroup, IDataLinksGroup>, IDataLinksGroups
    {
        internal XDLOGroups(List<XDLOGroup> groups) : base(groups)
        {
        }

        // By position or by name.
        public IDataLinksGroup this[object Index]
        {
            get { return Index is string ? Find((string)Index) : base[Convert.ToInt32(Index)]; }
        }

        public IDataLinksGroup AddNew(string bstrName)
        {
            return Add(new XDLOGroup { Name = bstrName });
        }

        public void Rename(string bstrOldName, string bstrNewName)
        {
            if (Find(bstrNewName) != null)
                throw new COMException(bstrNewName + " already exists.");
            XDLOGroup group = (XDLOGroup)Find(bstrOldName) ?? throw new COMException(bstrOldName + " does not exist.");
            group.Name = bstrNewName;
        }

        // 0 when the account has write access in a workgroup.
        public int IsNTUserGrantedToWrite(string bstrNTAccount)
        {
            return items.Exists(g => g.FindNT(bstrNTAccount) != null && g.FindNT(bstrNTAccount).Access) ? 0 : 1;
        }

        // The workgroup of the NT account, null when it has none.
        public IDataLinksGroup GetByLoggedNTUser(string bstrNTAccount)
        {
            return items.Find(g => g.FindNT(bstrNTAccount) != null);
        }

        public void MoveNTAccount(string bstrNTAccount, string bstrNewGroup)
        {
            XDLOGroup target = (XDLOGroup)Find(bstrNewGroup) ?? throw new COMException(bstrNewGroup + " does not exist.");
            XDLONTAccount account = target.FindNT(bstrNTAccount);
            foreach (XDLOGroup group in items)
            {
                XDLONTAccount found = group.FindNT(bstrNTAccount);
                if (group != target && found != null)
                {
                    group.NTAccounts.Remove(found);
                    if (account == null)
                        target.NTAccounts.Add(account = found);
                }
            }
            if (account == null)
                throw new COMException(bstrNTAccount + " does not exist.");
        }
    }

    public class XDLONTAccount : XDLOItem, INTAccount
    {
        public bool IsNTGroup { get; set; }
        public string ParentNtGroup { get; set; } = "";
        public bool Access { get; set; }
    }

    internal class XDLONTAccounts : XDLOList<XDLONTAccount, INTAccount>, INTAccounts
    {
        internal XDLONTAccounts(List<XDLONTAccount> accounts) : base(accounts)
        {
        }

        public INTAccount AddNew(string bstrName, bool bAccess)
        {
            return Add(new XDLONTAccount { Name = bstrName, Access = bAccess });
        }

        public INTAccount AddNewGroup(string bstrName, bool bAccess)
        {
            return Add(new XDLONTAccount { Name = bstrName, Access = bAccess, IsNTGroup = true });
        }
    }
}
