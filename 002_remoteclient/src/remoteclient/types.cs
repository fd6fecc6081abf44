using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [TypeIdentifier("0634f0f1-a5be-4dd9-a44b-71c7710a03ec", "remoteclient.enAuthorizationType")]
    public enum enAuthorizationType
    {
        atSystem,
        atServer,
        atDefault
    }

    [Guid("C02C9AD3-BB50-4453-9815-3913B55EEB06")]
    [TypeIdentifier]
    [ComImport]
    public interface IDataLink
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDBAccounts GetDBAccounts();
    }
}
