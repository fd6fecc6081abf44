/*
 * Declares the root COM entry point of the data-link service: it hands out all groups or those for
 * one NT account, plus the client account's status.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("808AA8A9-1F10-47E3-B117-E2EBAE6588EF")]
    [ComImport]
    public interface IXDLOCOM
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroups GetDLGroups();

        IDataLinksGroups GetUserDLGroups(string bstrNTAccount);

        string LocalAdministratorsGroupName { get; }

        enNTAccountStatus ClientNTAccountStatus { get; }
    }
}
