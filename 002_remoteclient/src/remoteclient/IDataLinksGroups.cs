using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("1B0E51E8-5861-47FE-B815-FFCC53D61F62")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [ComImport]
    public interface IDataLinksGroups : IEnumerable
    {
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinksGroup Find([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);
    }
}
