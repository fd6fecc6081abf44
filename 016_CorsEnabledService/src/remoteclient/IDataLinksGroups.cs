// An older copy of two interfaces of the data-link library, merged into their one definition in
// 002_remoteclient/src/remoteclient (built by stubs/remoteclient); this file is not compiled.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [ComImport]
    [Guid("AF5EC24F-D672-446B-89A6-E8C760DDE49E")]
    [TypeIdentifier]
    public interface IDataLinksGroup
    {
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)]  get; [DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    [ComImport]
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]
    [TypeIdentifier]
    public interface IDataLinksGroups : IEnumerable
    {
        [DispId(0)]
        IDataLinksGroup this[[In] int Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1)]
        int Count { [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
