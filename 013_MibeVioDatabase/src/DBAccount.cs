/*
 * Holds one database login (name, password and authentication mode) and fills in missing
 * credentials on demand. When either the name or the password is empty, ActualName and
 * ActualPassword call QueryCredentials. QueryCredentials invokes the static frmNewDBUserExecute
 * method with this account as its only argument, so that method must be assigned before either
 * property is read on an incomplete account. The three string constants are the role keys that
 * DatabaseProperties and the script runner use to look up an account.
 */
using System;

using BLEItem = MibeVio.Types.BLEItem;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// A database account.
	/// </summary>
	public class DBAccount
	{
		#region user authentication
        public const string DBA = "dba";
        public const string DBO = "dbo";
        public const string User = "users";

        /// <summary>
        /// Static hook shared by every account. It is invoked as a static method (null target) that
        /// takes one DBAccount and returns a bool.
        /// </summary>
        public static MethodInfo frmNewDBUserExecute = null;


        public bool IsDBA
        {
            get;
            set;
        }

        /// <summary>
		/// Authentication mode
		/// </summary>
		remoteclient.enAuthorizationType authorizationType;

		public DBAccount(string name, string password, remoteclient.enAuthorizationType authorizationType)
		{
			this.name=name;
			this.password=password;
			this.authorizationType=authorizationType;
            this.IsDBA = false;
		}

		public bool QueryCredentials()
		{
            // The cast assumes the invoked method returns a boxed bool.
            return (bool)DBAccount.frmNewDBUserExecute.Invoke(null, new Object[] { this });
		}

        private string name;
		public string Name
		{
            get{return this.name;}
			set{this.name = value;}
		}

		string password;
		public string Password
		{
			get{return this.password;}
			set{this.password = value;}
		}
        public string ActualName
        {
            get
            {
                // The result of QueryCredentials is not checked; the name returned is whatever
                // Name holds after the call.
                if (this.Name == null || this.Name.Length == 0 || this.Password == null || this.Password.Length == 0)
                    this.QueryCredentials();
                return this.Name;
            }
        }
        public string ActualPassword
        {
            get
            {
                if (this.Name == null || this.Name.Length == 0 || this.Password == null || this.Password.Length == 0)
                    this.QueryCredentials();
                return this.Password;
            }
        }
		public remoteclient.enAuthorizationType AuthorizationType
		{
			get{return this.authorizationType;}
			set{this.authorizationType = value;}
		}

		public bool LoginSecure
		{
			get{return this.authorizationType == remoteclient.enAuthorizationType.clSecure;}
			// Setting false selects SQL Server authentication; only clSecure reads back as true.
			set{if (value) {this.authorizationType = remoteclient.enAuthorizationType.clSecure;} else {this.authorizationType = remoteclient.enAuthorizationType.clSQLServer;}}
		}
		#endregion
	}
}
