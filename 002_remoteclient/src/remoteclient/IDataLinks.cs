/*
 * Declares the COM collection of data links, each described by provider, data source and initial
 * catalog, reached by index, by name or by foreach.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace remoteclient
{
    [Guid("8AFB0056-7F67-4F72-8765-E501604BFEEC")]
    [ComImport]
    public interface IDataLinks : IEnumerable
    {
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDataLink Find([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        IDataLink this[int Index] { get; }

        int Count { get; }

        /// <summary>
        /// Takes the same three settings a data link exposes, plus its name.
        /// </summary>
        IDataLink AddNew(string bstrName, string bstrProvider, string bstrDataSource, string bstrInitCatalog);

        void Remove(string bstrName);
    }
}
