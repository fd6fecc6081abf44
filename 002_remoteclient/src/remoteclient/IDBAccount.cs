/*
 * Declares the COM view of one database login kept by a COM server: its name, user, password and
 * authorization type, plus the NT accounts that refer to it. Calls go through the runtime's COM
 * wrapper, so member order fixes the vtable slots and must match the server's interface.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("97C9E5DD-7F10-4A4B-A80A-00BE01AC581A")]
    [ComImport]
    public interface IDBAccount
    {
        [DispId(1)]
        string Name
        {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string User { get; set; }

        [DispId(4)]
        string Password
        {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Read and written as the enum's integer value: 0 for a Windows login, 1 for a DBMS login,
        /// 2 for atDefault.
        /// </summary>
        [DispId(7)]
        enAuthorizationType AuthorizationType
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Lists the NT accounts linked to this login; AddNewRef adds one.
        /// </summary>
        IReferences GetReferences();

        void AddNewRef(INTAccount pNTAccount);
    }
}
