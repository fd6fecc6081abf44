using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [DefaultMember("Item")]
    [TypeIdentifier]
    [Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC")]
    [ComImport]
    public interface IDataLinks : IEnumerable
    {
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLink Find([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);
    }
}
