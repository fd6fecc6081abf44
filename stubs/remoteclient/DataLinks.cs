// Stand-in for the data links of the data-link service (see XDLO.cs): one link per product of a workgroup,
// its DB accounts and the NT accounts that use each; the connection strings in the OLE DB form that the
// providers of MibeVio.Database build, and the connection-string cache CCSCache over the same store.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace remoteclient
{
    public class XDLOLink : XDLOItem, IDataLink
    {
        public string Provider { get; set; }
        public string DataSource { get; set; }
        public string InitCatalog { get; set; }
        public string ExtraParameters { get; set; }
        public string ServerVersion { get; set; }
        public bool IsODBC { get; set; }
        public bool IsAvailabilityGroup { get; set; }
        public string ODBCDriver { get; set; }
        public string DSN { get; set; }
        [XmlElement("DBAccount")]
        public List<XDLODBAccount> DBAccounts = new List<XDLODBAccount>();

        public IDBAccounts GetDBAccounts()
        {
            return new XDLODBAccounts(DBAccounts);
        }

        // The DB account that references the NT account.
        private XDLODBAccount AccountOf(string ntAccount)
        {
            return DBAccounts.Find(a => a.Uses(ntAccount));
        }

        private XDLODBAccount Account(string name)
        {
            return (XDLODBAccount)GetDBAccounts().Find(name) ?? throw new COMException("The data link " + Name + " has no DB account " + name + ".");
        }

        // The client works as the owner when its NT account uses the dbo or the dba account.
        public bool IsClientDBO
        {
            get
            {
                XDLODBAccount account = AccountOf(XDLOStore.ClientNTAccount);
                return account != null && (account.Name == "dbo" || account.Name == "dba");
            }
        }

        public string GetConnStr(string bstrNTAccount)
        {
            return ConnStr(AccountOf(bstrNTAccount) ?? throw new COMException(bstrNTAccount + " uses no DB account of the data link " + Name + "."));
        }

        public string GetConnStrDBA()
        {
            return ConnStr(Account("dba"));
        }

        public string GetConnStrDBO()
        {
            return ConnStr(Account("dbo"));
        }

        public string GetDSNCS(string bstrNTAccount)
        {
            XDLODBAccount account = AccountOf(bstrNTAccount) ?? throw new COMException(bstrNTAccount + " uses no DB account of the data link " + Name + ".");
            return "DSN=" + DSN + ";" + (account.AuthorizationType == enAuthorizationType.atSystem ? "Trusted_Connection=Yes;" : "UID=" + account.User + ";PWD=" + account.Password + ";");
        }

        private string ConnStr(XDLODBAccount account)
        {
            string connectionString = String.Format("Provider={0};Data Source={1};Initial Catalog={2};", Provider, DataSource, InitCatalog);
            if (account.AuthorizationType == enAuthorizationType.atSystem)
                connectionString += "Integrated Security=SSPI;";
            else
                connectionString += String.Format("user id={0};password={1};", account.User, account.Password);
            if (!String.IsNullOrEmpty(ExtraParameters))
                connectionString += ExtraParameters + ";";
            return IsAvailabilityGroup ? connectionString + "MultiSubnetFailover=Yes;" : connectionString;
        }
    }

    internal class XDLOLinks : XDLOList<XDLOLink, IDataLink>, IDataLinks
    {
        internal XDLOLinks(List<XDLOLink> links) : base(links)
        {
        }

        public IDataLink AddNew(string bstrName, string bstrProvider, string bstrDataSource, string bstrInitCatalog)
        {
            return Add(new XDLOLink { Name = bstrName, Provider = bstrProvider, DataSource = bstrDataSource, InitCatalog = bstrInitCatalog });
        }
    }

    public class XDLODBAccount : XDLOItem, IDBAccount
    {
        public string User { get; set; }
        public string Password { get; set; }
        public enAuthorizationType AuthorizationType { get; set; }
        [XmlElement("Reference")]
        public List<XDLONTAccount> References = new List<XDLONTAccount>();

        public IReferences GetReferences()
        {
            return new XDLOReferences(References);
        }

        internal bool Uses(string ntAccount)
        {
            return new XDLOReferences(References).Find(ntAccount) != null;
        }

        public void AddNewRef(INTAccount pNTAccount)
        {
            if (!Uses(pNTAccount.Name))
                References.Add(new XDLONTAccount { Name = pNTAccount.Name, IsNTGroup = pNTAccount.IsNTGroup, ParentNtGroup = pNTAccount.ParentNtGroup });
        }
    }

    internal class XDLODBAccounts : XDLOList<XDLODBAccount, IDBAccount>, IDBAccounts
    {
        internal XDLODBAccounts(List<XDLODBAccount> accounts) : base(accounts)
        {
        }

        public IDBAccount AddNew(string bstrName, string bstrUser, string bstrPassword, enAuthorizationType authorizationType)
        {
            return Add(new XDLODBAccount { Name = bstrName, User = bstrUser, Password = bstrPassword, AuthorizationType = authorizationType });
        }
    }

    internal class XDLOReferences : XDLOList<XDLONTAccount, INTAccount>, IReferences
    {
        internal XDLOReferences(List<XDLONTAccount> references) : base(references)
        {
        }
    }

    // The cache answers for the workgroup of the NT account ("" for the client's own) and its product's link.
    public class CCSCache : ICSCache
    {
        public string GetEx(string bstrNTAccount, string bstrProduct, enRetValueType retValueType)
        {
            string ntAccount = String.IsNullOrEmpty(bstrNTAccount) ? XDLOStore.ClientNTAccount : bstrNTAccount;
            IDataLinksGroup group = XDLOStore.Load().GetDLGroups().GetByLoggedNTUser(ntAccount) ?? throw new COMException(ntAccount + " belongs to no workgroup.");
            if (retValueType == enRetValueType.retvoCODE)
                return group.Name;
            IDataLink link = group.GetDataLinks().Find(bstrProduct) ?? throw new COMException("The workgroup " + group.Name + " has no data link " + bstrProduct + ".");
            return retValueType == enRetValueType.enCSDatabase ? link.InitCatalog : link.GetConnStr(ntAccount);
        }

        public void Close()
        {
        }
    }

    public class CCSCacheClass : CCSCache
    {
    }
}
