/*
 * Declares a named COM group that owns a set of data links and the NT accounts tied to it; the
 * server supplies both collections.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("AF5EC24F-D672-446B-89A6-E8C760DDE49E")]
    [ComImport]
    public interface IDataLinksGroup
    {
        /// <summary>
        /// Name goes both ways as a BSTR, so a null .NET string is sent as a null BSTR.
        /// </summary>
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)]  get; [DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinks GetDataLinks();

        INTAccounts GetNTAccounts();
    }
}
