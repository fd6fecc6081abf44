/*
 * Declares the COM collection of data-link groups, with lookups by name and by logged NT user,
 * renames, and moves of an NT account between groups.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]
    [ComImport]
    public interface IDataLinksGroups : IEnumerable
    {
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroup Find([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        /// <summary>
        /// The index is an object, marshaled as a VARIANT, so the caller's value type reaches the
        /// server as given; DispId 0 makes this the default member.
        /// </summary>
        [DispId(0)]
        IDataLinksGroup this[[In] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1)]
        int Count { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        IDataLinksGroup AddNew(string bstrName);

        void Remove(string bstrName);

        void Rename(string bstrOldName, string bstrNewName);

        int IsNTUserGrantedToWrite(string bstrNTAccount);

        IDataLinksGroup GetByLoggedNTUser(string bstrNTAccount);

        void MoveNTAccount(string bstrNTAccount, string bstrNewGroup);
    }
}
