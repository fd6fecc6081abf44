/*
 * Shows the directory object picker dialog and turns what the user picks into ADObject records.
 * Each public Show method builds an IDsObjectPicker through one of the two private initializers,
 * runs the dialog on that picker and passes the returned data object to ProcessSelections. The
 * initializers copy their scope descriptions into unmanaged memory and hand them to the picker.
 * ProcessSelections reads the selection list from locked global memory, walking it with
 * ShiftPointer. For users and groups it queries the directory so that the displayed name is
 * replaced by the sAMAccountName.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.DirectoryServices;

namespace AlreLix.Net.DsObjectPickerWrapper
{
    /// <summary>
    /// Managed wrapper for <c>IDsObjectPicker</c> COM interface.
    /// 
    /// Usage example:
    /// <code><c>
    /// </c>
    ///    ObjectPickerWrapper picker = new ObjectPickerWrapper();
    ///    IntPtr parent = this.Handle;
    ///    ADObject[] objects = picker.ShowObjectPicker(parent);
    ///    for (int i = 0; i &lt; objects.Length; i++)
    ///    {
    ///        Trace.WriteLine(objects[i].Name);
    ///    }
    /// </code></summary>
    public class ObjectPickerWrapper
    {
        /// <summary>
        /// Create and invoke <c>IDsObjectPicker</c> COM interface with default filter and scope.
        /// </summary>
        /// <param name="parentHandle">Parent window <c>HWND</c>.</param>
        /// <returns>Array of selected objects.</returns>
        public ADObject[]
            ShowObjectPicker(IntPtr parentHandle)
        {
            // Any exception from building, initializing or showing the picker, or from reading the
            // selections, is caught here, and the method then returns null. Callers therefore get
            // null both when nothing is returned and when something fails.
            try
            {
                IDataObject dataObj = null;
                // Initialize must run on the picker before InvokeDialog. The dialog hands back its
                // selections as a data object for ProcessSelections, which turns a null data
                // object into a null result.
                Initialize().InvokeDialog(parentHandle, out dataObj);
                return ProcessSelections(dataObj);
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Create and invoke <c>IDsObjectPicker</c> COM interface with filter and scope for domain NT groups and local NT groups.
        /// </summary>
        /// <param name="parentHandle">Parent window <c>HWND</c>.</param>
        /// <returns>Array of selected objects.</returns>
        public ADObject[]
            ShowObjectPickerForNTGroups(IntPtr parentHandle)
        {
            try
            {
                IDataObject dataObj = null;
                // Same flow as ShowObjectPicker, except that the picker is set up with the single
                // group scope.
                InitializeForNTGroups().InvokeDialog(parentHandle, out dataObj);
                return ProcessSelections(dataObj);
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Create and initialize <c>IDsObjectPicker</c> COM interface with the filter and scope for the
        /// NT group names.
        /// </summary>
        private IDsObjectPicker InitializeForNTGroups()
        {
            // A new COM picker is created on every call. The scope and init structures below are
            // filled in by hand because the picker reads them as unmanaged memory.
            IDsObjectPicker Picker = (IDsObjectPicker) new DSObjectPicker();

			DSOP_SCOPE_INIT_INFO scopeInitInfo = new DSOP_SCOPE_INIT_INFO();
			scopeInitInfo.cbSize = (uint) Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
			// One scope covers the joined domains, the enterprise domain, the global catalog and
			// external domains together, so all of them are offered under the single group filter.
			scopeInitInfo.flType = DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN |
				DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN |
				DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN |
				DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_GLOBAL_CATALOG |
				DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN |
				DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN;
			scopeInitInfo.flScope = DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS;
			scopeInitInfo.FilterFlags.Uplevel.flBothModes = DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW |
				DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_UNIVERSAL_GROUPS_SE |
				DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_GLOBAL_GROUPS_SE;
			// The downlevel filter is passed as a raw value, unlike the uplevel filter above,
			// which is built from named flags.
			scopeInitInfo.FilterFlags.flDownlevel = 0x80020007;
			scopeInitInfo.pwzADsPath = null;
			scopeInitInfo.pwzDcName = null;
			scopeInitInfo.hr = HRESULT.S_OK;

			// The scope struct is copied into a global memory block because aDsScopeInfos points
			// to an unmanaged array. cDsScopeInfos must equal the number of structs written there,
			// which is 1 here.
			IntPtr infos = Marshal.AllocHGlobal(Marshal.SizeOf(scopeInitInfo));
			Marshal.StructureToPtr(scopeInitInfo, infos, false);
			DSOP_INIT_INFO initInfo = new DSOP_INIT_INFO();
			initInfo.cbSize = (uint)Marshal.SizeOf(initInfo); 
			initInfo.pwzTargetComputer = null;
			initInfo.cDsScopeInfos = 1;
			initInfo.aDsScopeInfos = infos;
			initInfo.flOptions = DSOP_INIT_INFO_FLAGS.DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK;
			initInfo.cAttributesToFetch = 0;
			initInfo.apwzAttributeNames = System.IntPtr.Zero;

			// The picker must be initialized before the caller invokes its dialog.
			try
			{
				Picker.Initialize(ref initInfo);
			}
			finally
			{
				Marshal.FreeHGlobal(infos);
			}
            return Picker;
        }

        /// <summary>
        /// Create and initialize <c>IDsObjectPicker</c> COM interface with default
        /// filter and scope.
        /// </summary>
        private IDsObjectPicker Initialize()
        {
            IDsObjectPicker Picker = (IDsObjectPicker) new DSObjectPicker();

            // Two scopes are set up. The first uses the default user filter. The second is the
            // global catalog scope, marked as the starting scope and using the computer filter.
            DSOP_SCOPE_INIT_INFO[] scopeInitArray = new DSOP_SCOPE_INIT_INFO[2];
            scopeInitArray[0].cbSize = (uint) Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
            // This scope type mask is given as a hex string parsed with base 16, not as named
            // constants joined with OR.
            scopeInitArray[0].flType = Convert.ToUInt32("37F", 16);

            scopeInitArray[0].flScope = DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS;

            scopeInitArray[0].FilterFlags.Uplevel.flBothModes = DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW |
                                                                DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_USERS;
            scopeInitArray[0].FilterFlags.flDownlevel = 0x80020007;

            scopeInitArray[1].cbSize = (uint) Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
            scopeInitArray[1].flType = DSOP_SCOPE_TYPE_FLAGS.DSOP_SCOPE_TYPE_GLOBAL_CATALOG;
            scopeInitArray[1].flScope = DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_STARTING_SCOPE |
                                        DSOP_SCOPE_INIT_INFO_FLAGS.DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS;
            scopeInitArray[1].FilterFlags.Uplevel.flBothModes = DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_INCLUDE_ADVANCED_VIEW |
                                                                DSOP_FILTER_FLAGS_FLAGS.DSOP_FILTER_COMPUTERS;
            scopeInitArray[1].FilterFlags.flDownlevel = 0x80000008;

            // Both structs sit back to back in one block, the first at offset 0 and the second at
            // offset scopeInitSize. For example, with a 48-byte struct the second one starts 48
            // bytes in, which matches cDsScopeInfos = 2.
            int scopeInitSize = Marshal.SizeOf(typeof(DSOP_SCOPE_INIT_INFO));
            IntPtr infos = Marshal.AllocHGlobal(2 * scopeInitSize);
            Marshal.StructureToPtr(scopeInitArray[0], infos, false);
            Marshal.StructureToPtr(scopeInitArray[1], ShiftPointer(infos, scopeInitSize), false);

            DSOP_INIT_INFO initInfo = new DSOP_INIT_INFO();
            initInfo.cbSize = (uint) Marshal.SizeOf(initInfo); 
            initInfo.pwzTargetComputer = null;
            initInfo.cDsScopeInfos = 2;
            initInfo.aDsScopeInfos = infos;
            initInfo.flOptions = DSOP_INIT_INFO_FLAGS.DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK;
            initInfo.cAttributesToFetch = 0;
            initInfo.apwzAttributeNames = System.IntPtr.Zero;

            try
            {
                Picker.Initialize(ref initInfo);
            }
            finally
            {
                Marshal.FreeHGlobal(infos);
            }
            return Picker;
        }

        /// <summary>
        /// Processes dialog selection results and enumerate selected objects.
        /// </summary>
        ADObject[]
            ProcessSelections(IDataObject dataObj)
        {
            // A null data object gives a null result, and nothing is read.
            if (dataObj == null)
                return null;

            ADObject[] results = null;
            
            STGMEDIUM stgMedium = new STGMEDIUM();
            // The medium and the format together ask for the selection list as a global memory
            // handle. DataFormats.GetFormat looks up the clipboard format id by its name.
            stgMedium.tymed = (uint) TYMED.TYMED_HGLOBAL;
            stgMedium.hGlobal = IntPtr.Zero;
            stgMedium.pUnkForRelease = null;

            FORMATETC fromatETC = new FORMATETC();
            fromatETC.cfFormat = DataFormats.GetFormat(CLIPBOARD_FORMAT.CFSTR_DSOP_DS_SELECTION_LIST).Id;
            fromatETC.ptd = IntPtr.Zero;
            fromatETC.dwAspect = (uint) DVASPECT.DVASPECT_CONTENT;
            // An lindex of -1 asks for all of the data rather than one piece of it.
            fromatETC.lindex = -1;
            fromatETC.tymed = (uint) TYMED.TYMED_HGLOBAL;
            
            // Get data from provided object
            dataObj.GetData(ref fromatETC, ref stgMedium);

            // Lock handle pointer
            IntPtr ptrGlobalMem = PInvoke.GlobalLock(stgMedium.hGlobal);
            // The unlock sits in finally, so the block is unlocked even when marshaling or a
            // directory lookup throws.
            try
            {
                // Root of selection list starts with cItems (int)
                IntPtr ptrRoot = ptrGlobalMem;
                
                // Get cItems - the number of DS_SELECTION structures in the selection list array.
                int cItems = Marshal.ReadInt32(ptrRoot);
                
                // With zero items the result stays null rather than becoming an empty array.
                if (cItems > 0)
                {
                    results = new ADObject[cItems];

                    // Move on
                    ptrRoot = ShiftPointer(ptrRoot, Marshal.SizeOf(typeof(uint)) * 2);
                    
                    // The list header is skipped as two 32-bit values, cItems and the
                    // fetched-attribute count. Each DS_SELECTION is then marshaled, and the
                    // pointer moves on by that struct's marshaled size.
                    for (int i = 0; i < cItems; i++)
                    {
                        DS_SELECTION item = (DS_SELECTION) Marshal.PtrToStructure(ptrRoot, typeof(DS_SELECTION));
                        ptrRoot = ShiftPointer(ptrRoot, Marshal.SizeOf(typeof(DS_SELECTION)));

                        results[i] = new ADObject();
                        // The UPN field receives the ADs path, not pwzUPN. Name starts as the
                        // picker's display name and is replaced later only for users and groups.
                        results[i].UPN = item.pwzADsPath;
                        // ClassName is lowercased so that the exact comparisons with "user" and
                        // "group" below match.
                        results[i].ClassName = item.pwzClass.ToLower();
                        results[i].Name = item.pwzName;
                        results[i].Domain = "";

                        DirectoryEntry root = null;
                        int index = item.pwzADsPath.IndexOf("DC=");
                        if (-1 != index)
                        {
                            root = new DirectoryEntry("LDAP://" + item.pwzADsPath.Substring(index));
                            results[i].Domain = UMAPILib.CNTSecurity.GetShortDomainName(item.pwzADsPath);
                            // When the short-name lookup returns null, the domain falls back to
                            // the first DC component. For ...DC=corp,DC=example, index + 3 skips
                            // "DC=" and the text up to the next comma gives "corp". If there is no
                            // comma, the rest of the path is taken.
                            if (results[i].Domain == null)
                            {
                                int endIndex = item.pwzADsPath.IndexOf(',', index);
                                if (-1 != endIndex)
                                {
                                    results[i].Domain = item.pwzADsPath.Substring(index + 3, endIndex - index - 3);
                                }
                                else
                                {
                                    results[i].Domain = item.pwzADsPath.Substring(index + 3);
                                }
                            }
                        }
                        if ("user" == results[i].ClassName)
                        {
                            int index2 = item.pwzUPN.IndexOf('@');
                            if (-1 != index2)
                            {
                                try
                                {
                                    SearchResult aSearchResult;
                                    using (DirectorySearcher searcher = new DirectorySearcher(root))
                                    {
                                        // The UPN is escaped before it goes into the filter, so
                                        // characters such as * or ( are matched literally.
                                        searcher.Filter = "(&(objectClass=person)(userprincipalname=" + EscapeLdapFilterValue(item.pwzUPN) + "))";
                                        searcher.PropertiesToLoad.Add("samaccountname");
                                        aSearchResult = searcher.FindOne();
                                    }
                                    results[i].Name = aSearchResult.Properties["samaccountname"][0].ToString();
                                }
                                catch
                                {
                                    results[i].Name = item.pwzUPN.Substring(0, index2);
                                }
                            }
                        }
                        else if ("group" == results[i].ClassName)
                        {
                            // A group is looked up by distinguished name, taken from its first
                            // "CN=" to the end of the path, to get samaccountname. On any failure
                            // Name keeps the picker's display name.
                            int index2 = item.pwzADsPath.IndexOf("CN=");
                            if (-1 != index2)
                            {
                                String aCN = item.pwzADsPath.Substring(index2);
                                try
                                {
                                    SearchResult aSearchResult;
                                    using (DirectorySearcher searcher = new DirectorySearcher(root))
                                    {
                                        searcher.Filter = "(&(objectClass=group)(distinguishedname=" + EscapeLdapFilterValue(aCN) + "))";
                                        searcher.PropertiesToLoad.Add("samaccountname");
                                        aSearchResult = searcher.FindOne();
                                    }
                                    results[i].Name = aSearchResult.Properties["samaccountname"][0].ToString();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Unlock global memory handle and release the storage medium
                PInvoke.GlobalUnlock(stgMedium.hGlobal);
                ReleaseStgMedium(ref stgMedium);
            }

            return results;
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter.
        /// </summary>
        /// <param name="value">Value to put in the filter.</param>
        /// <returns>Escaped value.</returns>
        string EscapeLdapFilterValue(string value)
        {
            // A null value is returned unchanged.
            if (value == null)
                return value;

            // Backslash must be replaced first. If it came later, it would re-escape the
            // backslashes added by the other replacements, so "(" would end up as \5c28 instead of
            // \28.
            return value.Replace("\\", "\\5c")
                        .Replace("*", "\\2a")
                        .Replace("(", "\\28")
                        .Replace(")", "\\29")
                        .Replace("\0", "\\00");
        }

        /// <summary>
        /// Advances pointer by <c>offset</c>.
        /// </summary>
        /// <remarks>Helper funtion.</remarks>
        /// <param name="pointer">Pointer to shift.</param>
        /// <param name="offset">Shift offset.</param>
        /// <returns>Pointer offseted by <c>offset</c>.</returns>
        IntPtr ShiftPointer(IntPtr pointer, int offset)
        {
            IntPtr retValue;

            // The pointer width decides the arithmetic. In a 4-byte process the address is added
            // as a 32-bit value, otherwise as a 64-bit one. For example, 0x1000 shifted by 16
            // gives 0x1010.
            if (4 == Marshal.SizeOf(typeof(IntPtr)))
            {
	            // 32b pointer grow
	            retValue = new IntPtr(pointer.ToInt32() + offset);
            }
            else
            {
		        // 64b pointer grow
                retValue = new IntPtr(pointer.ToInt64() + offset);
            }
            return retValue;
        }

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref STGMEDIUM pmedium);
    }

    /// <summary> PInvoke class provides unsafe functionality for interoperability.
    /// </summary>
	public class PInvoke
	{
		/// <summary>
		/// GlobalLock locks a global memory handle and returns its address. Each call must be
		/// paired with GlobalUnlock, as ProcessSelections does in its finally block.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern IntPtr GlobalLock(IntPtr hMem);
		
		[DllImport("Kernel32.dll")]
		public static extern bool GlobalUnlock(IntPtr hMem);

        /// <summary>
        /// NetGetJoinInformation returns the join name in a buffer allocated by the system, and
        /// that buffer must be released with NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll")]
        public static extern int NetGetJoinInformation([MarshalAs(UnmanagedType.LPWStr)] string sServer, out IntPtr pNameBuffer, out int BufferType);
        [DllImport("Netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr pBuffer); 
	}
}
