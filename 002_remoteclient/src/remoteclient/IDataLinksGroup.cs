using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("AF5EC24F-D672-446B-89A6-E8C760DDE49E")]
    [TypeIdentifier]
    [ComImport]
    public interface IDataLinksGroup
    {
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLinks GetDataLinks();
    }
}
