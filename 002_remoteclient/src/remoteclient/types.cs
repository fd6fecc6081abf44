/*
 * Declares the enums shared by the data-link interfaces and the rest of the client's interfaces:
 * data links with their connection-string getters, NT accounts and references, the DCOM wrapper
 * that raises security on links and logins, and a connection-string cache. Only IDataLink is a
 * ComImport type here; the others are plain .NET interfaces.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    public enum enAuthorizationType
    {
        /// <summary>
        /// Declared without initializers, so atSystem is 0, atServer 1 and atDefault 2; every alias
        /// below copies one of the first two values, so a switch on this enum cannot list both a
        /// name and its alias as separate cases.
        /// </summary>
        atSystem,
        atServer,
        atDefault,
        // Other names the callers give the same values: a Windows (NT) login...
        clSecure = atSystem, TRUSTED = atSystem, NT = atSystem, TRUST = atSystem, ddb_athr_Windows = atSystem, authNT = atSystem,
        // ...and a DBMS login with its password.
        clSQLServer = atServer, XRT_AUTH = atServer, DBMS = atServer, AUTH_SQLSERVER = atServer, ddb_athr_SqlServer = atServer, authDBMS = atServer, SECURED = atServer
    }

    // What ICSCache.GetEx returns for a product's data link; several names stand for each value.
    public enum enRetValueType
    {
        /// <summary>
        /// Numbered 0, 1 and 2; e.g. ConnStr and RVT_MANAGED_PATH are both 0, so passing either to
        /// GetEx asks for the same result.
        /// </summary>
        enRetValueType_ConnectionString,
        enCSDatabase,
        retvoCODE,
        enCSDatabaseServer = enRetValueType_ConnectionString, RVT_MANAGED_PATH = enRetValueType_ConnectionString, RVT_VALUE = enRetValueType_ConnectionString, ConnStr = enRetValueType_ConnectionString, RET = enRetValueType_ConnectionString,
        RVT_INITIAL_CATALOG = enCSDatabase, DatabaseName = enCSDatabase, CUSTOM1 = enCSDatabase,
        enRetValueType_CustomerUnleashedName = retvoCODE, RVT_EXTERNAL_PATH = retvoCODE
    }

    // The client's NT account seen by the data-link service.
    public enum enNTAccountStatus
    {
        /// <summary>
        /// Values run 0 to 3 in declaration order; valNotDefined is 0, the enum's default.
        /// </summary>
        valNotDefined,
        clientIsRelatedToConfigurationLogin,
        AVAILABLE,
        clientIsNotRelatedToConfigurationLogin
    }

    [Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06")]
    [ComImport]
    public interface IDataLink
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDBAccounts GetDBAccounts();

        string Name { get; }
        string Provider { get; set; }
        string DataSource { get; set; }
        string InitCatalog { get; set; }
        string ExtraParameters { get; set; }
        string ServerVersion { get; set; }
        bool IsODBC { get; set; }
        bool IsAvailabilityGroup { get; set; }
        string ODBCDriver { get; set; }
        string DSN { get; set; }
        bool IsClientDBO { get; }

        /// <summary>
        /// The result depends on the NT account passed in; the DBA and DBO variants take none.
        /// </summary>
        string GetConnStr(string bstrNTAccount);
        string GetConnStrDBA();
        string GetConnStrDBO();
        string GetDSNCS(string bstrNTAccount);
    }

    public interface INTAccount
    {
        string Name { get; }
        bool IsNTGroup { get; }
        string ParentNtGroup { get; }
    }

    public interface INTAccounts : IEnumerable
    {
        INTAccount this[int Index] { get; }
        int Count { get; }
        INTAccount Find(string bstrName);
        INTAccount AddNew(string bstrName, bool bAccess);
        INTAccount AddNewGroup(string bstrName, bool bAccess);
        void Remove(string bstrName);
    }

    public interface IReferences : IEnumerable
    {
        INTAccount this[int Index] { get; }
        int Count { get; }
        void Remove(string bstrNTAccount);
    }

    public interface IDComXDLO
    {
        IXDLOCOM GetRemoteXDLO();
        string AdminHost { get; }
        void Update(IXDLOCOM pXDLO);
        void DBAccountIncreaseSecurity(IDBAccount pDBAccount);
        void DBAccountsIncreaseSecurity(IDBAccounts pDBAccounts);
        void DataLinkIncreaseSecurity(IDataLink pDataLink);
        void DataLinksIncreaseSecurity(IDataLinks pDataLinks);
    }

    /// <summary>
    /// Adds no members and carries no CoClass attribute, so it cannot be created with new; it only
    /// names IDComXDLO again.
    /// </summary>
    public interface DComXDLO : IDComXDLO
    {
    }

    public interface ICSCache
    {
        string GetEx(string bstrNTAccount, string bstrProduct, enRetValueType retValueType);
        void Close();
    }
}
