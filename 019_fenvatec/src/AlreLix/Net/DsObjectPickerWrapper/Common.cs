/*
 * Holds the flag constants, HRESULT codes and clipboard format name that the picker wrapper
 * combines into its scope and init structures. Each class is a plain set of uint or int constants
 * grouped by the structure field it belongs to, and single-bit flags are meant to be joined with
 * OR. For example, UPLEVEL_JOINED_DOMAIN, DOWNLEVEL_JOINED_DOMAIN, ENTERPRISE_DOMAIN,
 * GLOBAL_CATALOG, EXTERNAL_UPLEVEL_DOMAIN and EXTERNAL_DOWNLEVEL_DOMAIN together give 0x7E, the
 * scope type used for the group picker. The classes hold only constants and keep no state.
 */
using System;
using System.DirectoryServices;
using System.Windows.Forms;

using MibeVio;
using log4net;

namespace AlreLix.Net.DsObjectPickerWrapper
{
    #region Enums

    /// <summary>
    /// SCOPE_TYPE flags values.
    /// </summary>
    /// <remarks> Indicate the directory service types that can be displayed in a scope.
    /// Use only one comparision option for each scope: is it IN list or NOT IN list.
    /// Use either DSOP_SCOPE_TYPE_GLOBAL_CATALOG or DSOP_SCOPE_TYPE_TARGET_COMPUTER to enumerate
    /// only objects replicated into the GC.</remarks>
    public class DSOP_SCOPE_TYPE_FLAGS
    {
        /// <summary> Include scopes for Windows 95, Windows NT 4.0, and Windows 98.</summary>
        public const uint DSOP_SCOPE_TYPE_TARGET_COMPUTER = 0x00000001;
        /// <summary> Include scopes for Windows 2000 in the enterprise and mixed mode.</summary>
        public const uint DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN = 0x00000002;
        /// <summary> Include scopes for Windows 95, Windows NT 4.0, and Windows 98 in the enterprise and mixed mode.</summary>
        public const uint DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN = 0x00000004;
        /// <summary> Include scopes for Windows 2000 if it is not native mode.</summary>
        public const uint DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN = 0x00000008;
        /// <summary> Include global catalog scope.</summary>
        public const uint DSOP_SCOPE_TYPE_GLOBAL_CATALOG = 0x00000010;
        /// <summary> Include scopes for Windows 2000 trusted domains that are in the enterprise but are not part of the mixed mode. </summary>
        public const uint DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN = 0x00000020;
        /// <summary> Include scopes for Windows NT 4.0 trusted domains that are in the enterprise and the mixed mode.</summary>
        public const uint DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN = 0x00000040;
        /// <summary> Include scopes for the workgroup.</summary>
        public const uint DSOP_SCOPE_TYPE_WORKGROUP = 0x00000080;
        /// <summary> Include scopes for Windows 2000.</summary>
        public const uint DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE = 0x00000100;
        /// <summary> Include scopes for Windows NT 4.0 and Windows 98.</summary>
        public const uint DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE = 0x00000200;
    }

    /// <summary>
    /// INIT_INFO flags values.
    /// </summary>
    /// <remarks>Specify values to control the dialog box for initialization.</remarks>
    public class DSOP_INIT_INFO_FLAGS
    {
        /// <summary> Specify multiselect; otherwise, single select. </summary>
        public const uint DSOP_FLAG_MULTISELECT = 0x00000001;
        /// <summary> Do not check <c>Target Computer</c>.</summary>
        public const uint DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK = 0x00000002;
    }

    /// <summary>
    /// SCOPE_INIT_INFO flags values.
    /// </summary>
    /// <remarks>Specify scope options.</remarks>
    public class DSOP_SCOPE_INIT_INFO_FLAGS
    {
        /// <summary> Use this directory service scope as the starting scope.</summary>
        public const uint DSOP_SCOPE_FLAG_STARTING_SCOPE = 0x00000001;
        /// <summary> Request a path to an object using the WinNT provider.</summary>
        public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT = 0x00000002;
        /// <summary> Request a path to an object using the LDAP provider.</summary>
        public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP = 0x00000004;
        /// <summary> Request a path to an object using the GC provider.</summary>
        public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_GC = 0x00000008;
        /// <summary> Request the security identifier (SID) path for an object. </summary>
        public const uint DSOP_SCOPE_FLAG_WANT_SID_PATH = 0x00000010;
        /// <summary> Request a down-level External Security Manager (ESM) provider returned path for an object.</summary>
        public const uint DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH = 0x00000020;
        /// <summary> The default filters for user objects are to be used.</summary>
        public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS = 0x00000040;
        /// <summary> The default filters for group objects are to be used.</summary>
        public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS = 0x00000080;
        /// <summary> The default filters for computer objects are to be used.</summary>
        public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS = 0x00000100;
        /// <summary> The default filters for contact objects are to be used.</summary>
        public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS = 0x00000200;
    }

    /// <summary>
    ///  DSOP_UPLEVEL_FILTER_FLAGS flags values.
    /// </summary>
    /// <remarks>Filters for mixed mode and native mode domains are in the 
    /// <c>DSOP_UPLEVEL_FILTER_FLAGS</c> structure. The structure supports
    /// the inclusive <c>flBothModes</c> filter value and the domain-specific
    /// <c>flMixedModeOnly</c> and <c>flNativeModeOnly</c> filter values.</remarks>
    public class DSOP_FILTER_FLAGS_FLAGS
    {
        /// <summary>
        /// Each filter flag is a separate bit, so the flags combine with OR without overlapping.
        /// ADVANCED_VIEW with USERS gives 0x3, the uplevel filter the wrapper uses for its user
        /// scope.
        /// </summary>
        public const uint DSOP_FILTER_INCLUDE_ADVANCED_VIEW = 0x00000001; //Include objects where the low-order bit of the systemFlags attribute is set. Using this flag removes the default filter applied to objects.
        public const uint DSOP_FILTER_USERS = 0x00000002; //User objects.
        public const uint DSOP_FILTER_BUILTIN_GROUPS = 0x00000004; //Global Windows NT built-in groups.
        public const uint DSOP_FILTER_WELL_KNOWN_PRINCIPALS = 0x00000008; //Well-known security principals.
        public const uint DSOP_FILTER_UNIVERSAL_GROUPS_DL = 0x00000010; //Universal group objects that are downlevel mixed mode domain objects.
        /// <summary>
        /// UNIVERSAL_GROUPS_SE, GLOBAL_GROUPS_SE and ADVANCED_VIEW together give 0x20 + 0x80 + 0x1
        /// = 0xA1, the uplevel filter for the group scope.
        /// </summary>
        public const uint DSOP_FILTER_UNIVERSAL_GROUPS_SE = 0x00000020; //Universal security group objects that are not downlevel mixed mode domain objects.
        public const uint DSOP_FILTER_GLOBAL_GROUPS_DL = 0x00000040; //Global group objects that are downlevel mixed mode domain objects.
        public const uint DSOP_FILTER_GLOBAL_GROUPS_SE = 0x00000080; //Global security group objects that are not downlevel mixed mode domain objects.
        public const uint DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL = 0x00000100; //Domain local group objects that are downlevel mixed mode domain objects.
        public const uint DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE = 0x00000200; //Domain local security group objects that are not downlevel mixed mode domain objects.
        public const uint DSOP_FILTER_CONTACTS = 0x00000400; //Contact objects.
        /// <summary>
        /// COMPUTERS combined with ADVANCED_VIEW gives 0x801, the filter for the global catalog
        /// computer scope.
        /// </summary>
        public const uint DSOP_FILTER_COMPUTERS = 0x00000800; //Computer objects.
    }

    // HResult Values
    public class HRESULT
    {
        /// <summary>
        /// S_OK is written into the scope struct's hr field before the struct is handed to the
        /// picker.
        /// </summary>
        public const int S_OK = 0x00000000;
        /// <summary>
        /// S_FALSE is still a success code, because under the HRESULT rules only negative values
        /// mean failure.
        /// </summary>
        public const int S_FALSE = 0x00000001;
        /// <summary>
        /// unchecked is needed because 0x80004001 is larger than int.MaxValue. The cast keeps the
        /// bit pattern and gives a negative int, as failure codes are.
        /// </summary>
        public const int E_NOTIMPL = unchecked((int)0x80004001);
    }

    public class CLIPBOARD_FORMAT
    {
        /// <summary>
        /// ProcessSelections passes this name to DataFormats.GetFormat to get the format id under
        /// which the selection list is read from the picker's data object.
        /// </summary>
        public const string CFSTR_DSOP_DS_SELECTION_LIST = "CFSTR_DSOP_DS_SELECTION_LIST";
    }

    #endregion

}
