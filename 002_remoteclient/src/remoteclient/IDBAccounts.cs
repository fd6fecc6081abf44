/*
 * Declares the COM collection of database logins under one data link, enumerable with foreach and
 * searchable by name.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("E301D7FC-665C-4740-9A41-7192D7359013")]
    [ComImport]
    public interface IDBAccounts : IEnumerable
    {
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can index the collection
        /// without naming the property.
        /// </summary>
        [DispId(0)]
        IDBAccount this[[In] int Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1)]
        int Count
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        IDBAccount Find(string bstrName);

        IDBAccount AddNew(string bstrName, string bstrUser, string bstrPassword, enAuthorizationType authorizationType);

        void Remove(string bstrName);
    }
}
