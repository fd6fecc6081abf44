/*
 * Declarations of the directory object picker (objsel.dll) and of the OLE data object it returns
 * its selection in, as the Windows SDK defines them, and the ADObject records the wrapper returns.
 * Where there is no such COM server (a machine without it, or Mono), creating DSObjectPicker
 * throws and the wrapper returns null.
 */
using System;
using System.Runtime.InteropServices;

namespace AlreLix.Net.DsObjectPickerWrapper
{
	[ComImport, Guid("17D6CCD8-3B7B-11D2-B9E0-00C04FD8DBF7")]
	internal class DSObjectPicker
	{
	}

	[ComImport, Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IDsObjectPicker
	{
		void Initialize(ref DSOP_INIT_INFO pInitInfo);
		void InvokeDialog(IntPtr HWND, out IDataObject lpDataObject);
	}

	[ComImport, Guid("0000010E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IDataObject
	{
		[PreserveSig]
		int GetData(ref FORMATETC pFormatEtc, ref STGMEDIUM b);
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct DSOP_INIT_INFO
	{
		public uint cbSize;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzTargetComputer;
		public uint cDsScopeInfos;
		public IntPtr aDsScopeInfos;
		public uint flOptions;
		public uint cAttributesToFetch;
		public IntPtr apwzAttributeNames;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_UPLEVEL_FILTER_FLAGS
	{
		public uint flBothModes;
		public uint flMixedModeOnly;
		public uint flNativeModeOnly;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct DSOP_FILTER_FLAGS
	{
		public DSOP_UPLEVEL_FILTER_FLAGS Uplevel;
		public uint flDownlevel;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct DSOP_SCOPE_INIT_INFO
	{
		public uint cbSize;
		public uint flType;
		public uint flScope;
		public DSOP_FILTER_FLAGS FilterFlags;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzDcName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzADsPath;
		public int hr;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct DS_SELECTION
	{
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzName;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzADsPath;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzClass;
		[MarshalAs(UnmanagedType.LPWStr)] public string pwzUPN;
		public IntPtr pvarFetchedAttributes;
		public uint flScopeType;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct FORMATETC
	{
		public int cfFormat;
		public IntPtr ptd;
		public uint dwAspect;
		public int lindex;
		public uint tymed;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct STGMEDIUM
	{
		public uint tymed;
		public IntPtr hGlobal;
		[MarshalAs(UnmanagedType.IUnknown)] public object pUnkForRelease;
	}

	internal enum TYMED : uint
	{
		TYMED_HGLOBAL = 1
	}

	internal enum DVASPECT : uint
	{
		DVASPECT_CONTENT = 1
	}

	// One object picked: its ADs path (UPN), class, account name and short domain name.
	public class ADObject
	{
		public string UPN;
		public string ClassName;
		public string Name;
		public string Domain;
	}
}
