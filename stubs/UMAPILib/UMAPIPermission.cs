// Stand-in for the suite's user-management library UMAPILib (UMAPIPermission, UMAPIPermissions,
// UMAPIFunctions): the function tree of the products (UM_PROD_FUNCTION) and the rights of the roles
// (UM_PROFILE_PERMISSIONS) or, as they result, of a user.
using System;
using System.Collections;
using System.Data;
using System.Xml;

namespace UMAPILib
{
	public class UMAPIPermission
	{
		public const int Administrator = 600;

		private UMAPIProfile profile;
		private UMAPIUser user;

		internal UMAPIPermission(UMAPIProfile profile, UMAPIUser user, DataRow function)
		{
			this.profile = profile;
			this.user = user;
			FunctionCode = Convert.ToInt32(function["FUNCTION_CODE"]);
			Description = Store.Text(function, "DESCRIPTION");
			DisplayOrder = Convert.ToInt32(function["DISPLAY_ORDER"]);
			IsNode = Convert.ToInt32(function["IS_NODE"]) != 0;
			Refresh();
		}

		public int FunctionCode { get; private set; }
		public string Description { get; private set; }
		public int DisplayOrder { get; private set; }
		public bool IsNode { get; private set; }
		public UmapiEnums.UmapiPermissionStatusEnum Status { get; private set; }

		public object Permissions
		{
			get { return new UMAPIPermissions(profile, user, FunctionCode); }
		}

		// A role's own right on the function; for a user, the right that results from the roles.
		public void Refresh()
		{
			object status = null;
			if (profile != null)
				status = Store.Scalar("SELECT STATUS FROM UM_PROFILE_PERMISSIONS WHERE PROFILE_CODE = ? AND FUNCTION_CODE = ?", profile.Code, FunctionCode);
			else if (user.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)FunctionCode))
				status = UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow;
			Status = status != null ? (UmapiEnums.UmapiPermissionStatusEnum)Convert.ToInt32(status)
				: IsNode ? UmapiEnums.UmapiPermissionStatusEnum.Node : UmapiEnums.UmapiPermissionStatusEnum.Undefined;
		}

		public void GrantEx()
		{
			if (profile != null)
				profile.Grant(FunctionCode, UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow);
			Refresh();
		}

		public void RevokeEx()
		{
			if (profile != null)
				profile.Grant(FunctionCode, UmapiEnums.UmapiPermissionStatusEnum.Undefined);
			Refresh();
		}

		public void ValidateEx()
		{
			if (profile != null)
				Store.Exec("UPDATE UM_PROFILE_PERMISSIONS SET PENDING = 0 WHERE PROFILE_CODE = ? AND FUNCTION_CODE = ?", profile.Code, FunctionCode);
			Refresh();
		}
	}

	// The functions under one function (0: the roots), with the rights of a role or a user.
	public class UMAPIPermissions : IEnumerable
	{
		private ArrayList permissions;
		private UMAPIProfile profile;
		private UMAPIUser user;

		internal UMAPIPermissions(UMAPIProfile profile, UMAPIUser user, int parent)
		{
			this.profile = profile;
			this.user = user;
			permissions = new ArrayList();
			DataTable table = parent == 0
				? Store.Query("SELECT * FROM UM_PROD_FUNCTION WHERE PARENT_CODE IS NULL OR PARENT_CODE = 0 ORDER BY DISPLAY_ORDER")
				: Store.Query("SELECT * FROM UM_PROD_FUNCTION WHERE PARENT_CODE = ? ORDER BY DISPLAY_ORDER", parent);
			foreach (DataRow row in table.Rows)
				permissions.Add(new UMAPIPermission(profile, user, row));
		}

		public int Count
		{
			get { return permissions.Count; }
		}

		public object this[int index]
		{
			get { return permissions[index]; }
		}

		// Any function of the tree by its code, or null.
		public object this[string functionCode]
		{
			get
			{
				DataTable table = Store.Query("SELECT * FROM UM_PROD_FUNCTION WHERE FUNCTION_CODE = ?", int.Parse(functionCode));
				return table.Rows.Count == 0 ? null : new UMAPIPermission(profile, user, table.Rows[0]);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return permissions.GetEnumerator();
		}
	}

	// Imports a product's function tree:
	// <functions product="CS"><function code="600" parent="0" description="..." order="1" node="1"/>...</functions>
	public class UMAPIFunctions
	{
		public void Import(string file)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			string product = document.DocumentElement.GetAttribute("product");
			Store.Exec("DELETE FROM UM_PROD_FUNCTION WHERE PRODUCT = ?", product);
			foreach (XmlElement function in document.DocumentElement.SelectNodes("function"))
			{
				Store.Exec("INSERT INTO UM_PROD_FUNCTION (PRODUCT, FUNCTION_CODE, PARENT_CODE, DESCRIPTION, DISPLAY_ORDER, IS_NODE) VALUES (?, ?, ?, ?, ?, ?)",
					product, int.Parse(function.GetAttribute("code")), int.Parse("0" + function.GetAttribute("parent")),
					function.GetAttribute("description"), int.Parse("0" + function.GetAttribute("order")), function.GetAttribute("node") == "1" ? 1 : 0);
			}
		}
	}
}
