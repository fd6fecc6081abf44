using System;
using log4net;
using System.Runtime.InteropServices;
using System.Resources;
using MibeVio.Database;
using ResourceManager = System.Resources.ResourceManager;
using System.Windows.Forms;
using System.Xml.XPath;

using UMAPILib;

namespace GarteRia
{
	// Enum pour le type de login
	public enum enumLoginType
	{
		WorkgroupAdministration,
		DatabasesAdministration,
		XcSuiteOnline = WorkgroupAdministration,
		DatabaseAdministrator = DatabasesAdministration
	}
	
	// interface pour l'application
	[Guid("0C1960D1-3B82-3EA1-8343-D071F0893847")]
	public interface ILogin
	{
		// permet de faire le login/mot de passe
		bool DoLogin( ProductID product, string version, string component, LanguageID language );
		// permet de faire le logoff
		void DoLogoff();
		
		// chaine de connection ADO (OLEDB)
		string getADOConnectionString();
		// chaine de connection ODBC
		string getODBCConnectionString();
		// nom du DSN ODBC
		string getODBCDSN();
		// retourne Ã  l'application le nom du site
		string getSiteName();
		// retourne Ã  l'application le nom du workgroup
		string getWorkGroupName();
		// retourne Ã  l'application le nom de l'utilisateur
		string getUserName();

		// retourne le nom du produit
		string getProductName( ProductID product );
		// retourne le nom du datalink utilisÃ© pour le produit
		string getProductDataLinkName( ProductID product );

		// permet de savoir si l'utilisateur courant a les droits pour une fonction donnÃ©e
		bool IsAllowedTo( int function );
		// permet de rÃ©cupÃ©rer les informations de l'utilisateur sur le workgroup et le site courant
		string getCurrentUserXMLInfo();
		// Returns the list of users associated to the specified profil as an XML string
		string getUsersListXMLInfo( string profil );

		// retourne le type de login
		enumLoginType getLoginType();

		// affiche le formulaire permettant de sÃ©lectionner un workgroup
		// si aucun workgroup spÃ©cifiÃ©, utilise le workgroup de l'application
		bool SelectWorkgroupUsers( string workgroup, bool multiSelectionMode );

		// méthode obsolète
		[ComVisible( false )]
		bool SelectWorkgroupUsers( string workgroup );

		// liste des workgroups passée en paramètre
		string SelectedWorkgroup { get; }
		// utilisateurs du groupe des workgroups passé en paramètre
		string SelectedUsers { get; }

		// fonction pour mettre des traces applicatives
		IApplicationAudit ApplicationAudit { get; }

		// retourne vrai si le login s'est bien passÃ©
		bool IsLogged { get;}
		// permet d'ignorer la sÃ©lection du site
		bool EnableSite{ get; set;}
		// identification du produit
		ProductID Product { get;}
		// connexion UMAPI
		IUMAPIUser User{ get;}
		// propriété permettant d'ajouter une chaine de caractÃ¨res Ã  la suite du nom du produit dans la barre de titre
		// de la boÃ®te de dialogue de login
		string ProductNameText{ get; set;}

		string getWorkgroupXCSConnString( string workgroup );
	}

	public enum LanguageID
	{
		French = 0,
		English,
		Spanish,
		German,
		Italian,
		Portuguese,
		Polish,
		Catalan
	}

	// prototype pour la fonction de callback une fois que le login est rÃ©ussi
	public delegate void CultureInfoChangedHandler ();

	// prototype pour la fonction de callback aprÃ¨s le changement de workgroup
	public delegate void WorkgroupChangedHandler(string workgroup, string login);

	// prototype pour la fonction de callback aprÃ¨s le logoff
	public delegate void LoginChangedHandler(string workgroup, string login);

	// Interface permettant de mettre des traces applicatives
	public interface IApplicationAudit
	{
		void AddApplicationInfoLog( string product, string component, string desc);
		void AddApplicationErrorLog( string product, string component, string desc);
		void AddApplicationWarningLog( string product, string component, string desc);
	}

	// Produit : XCS, XBE ou XBESign
    public enum ProductID
    {
        // nom du programme principal ; déclaré avant XCS pour que ToString() donne "XCS"
        fenvatec = 0,
        XCS = 0,
        XBE,
        XBESign,
        U2,
        U2Sign,
        U2Com
    };

	/// <summary>
	/// Classe principale qui sera utilisÃ©e par les applications RALDEVIO
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("962EA1B9-5894-3A63-AC4B-5F0609D73ADC")]
    public class Login : ILogin
	{
		private static readonly log4net.ILog log = Log.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#region Inner Classes

		// classe pour mettre des traces applicatives
		[ComVisible(false)]
		class Audit : IApplicationAudit
		{
			LoggedUser	m_loggedUser;
			public Audit( LoggedUser _lu )
			{
				m_loggedUser = _lu;
			}
			public void AddApplicationInfoLog(string product, string component, string desc)
			{
				m_loggedUser.User.ApplicationAudit.AddApplicationInfoLog(product,component,desc);
			}
			public void AddApplicationErrorLog(string product, string component, string desc)
			{
				m_loggedUser.User.ApplicationAudit.AddApplicationErrorLog(product,component,desc);
			}
			public void AddApplicationWarningLog(string product, string component, string desc)
			{
				m_loggedUser.User.ApplicationAudit.AddApplicationWarningLog(product,component,desc);
			}
		};

		#endregion

		#region Private Member

		private enumLoginType loginType;

		private LoggedUser				m_loggedUser = null;
		private string					m_User = null;			// Logged user
		private string					m_WorkGroup = null;		// Logged Workgroup
		private string					m_Site = null;			// Logged Site

		private string					m_ConnectionString = null;
		private string					m_ODBCConnectionString = null;
		private string					m_ODBCDSN = null;
		private ProductID				m_Product;
		private string					m_ProductName;
		private string					m_Component;

		private string					m_SelectedWorkgroup = null;
		private string					m_SelectedUsers = null;

		private bool					m_IsLogged = false;
		private bool					m_bSite = true;
		private IApplicationAudit		m_audit  = null; 

		// Permet de faire l'I18N sur l'interface
		private ResourceManager m_ResourceManager;

		private UmapiEnums.UmapiUserAuthenticationType m_AuthType;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public Login()
		{
			m_loggedUser = LoggedUser.GetInstance();
			m_IsLogged = false;
			m_bSite = true;
			m_audit = new Audit(m_loggedUser);
			m_ResourceManager = new ResourceManager("GarteRia.Resource",
				this.GetType().Assembly);
		}

		//
		// ILogin Implementation
		//

		/// <summary>
		/// Login
		/// </summary>
		public bool DoLogin( ProductID product, string version, string component, LanguageID language)
		{
            return DoLogin(product, version, component, language, null);
		}

		/// <summary>
		/// Login with attributes
		/// </summary>
		public bool DoLogin(ProductID product, string version, string component, LanguageID language, BLEItemDataLinksGroup[] dlgroups)
		{
			log.DebugFormat("DoLogin(Product='{0}', Component='{1}', Version='{2}', Language='{3}')", product.ToString(), component, version, language.ToString());

			if (dlgroups == null) 
			{
				BLEDatabase wdb = BLEDatabase.GetInstance();
				try 
				{
					wdb.CheckXDLO();
				}
				catch (InvalidOperationException)
				{
					return false;
				}
                try 
				{
					// Chargement les workgroups associÃ©s Ã  l'utilisateur
					dlgroups = wdb.GetUserDataLinksGroup( m_loggedUser.NTAccount );
				}
				catch ( System.Runtime.InteropServices.COMException comException )
				{
					MessageBox.Show(comException.Message, "XDLO", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				
				// si aucun point d'accÃ¨s trouvÃ© en base donc le fichier de configuration est obsolÃ¨te
				if ( dlgroups.Length == 0 )
				{
					return false;
				}
			}

            dlgGarteRia dlg = new dlgGarteRia(product, m_ProductName, version, component, getProductSageIDClientId(product));
			dlg.DataLinksGroups = dlgroups;
			dlg.EnableSite = m_bSite;
			dlg.TopMost = true;
			dlg.ShowDialog();

			m_IsLogged = dlg.IsLogged;
			if (m_IsLogged)
			{
				m_User = dlg.getUserName();
				m_WorkGroup = dlg.getWorkGroupName();
				m_Site = dlg.getSiteName();
				if (dlg.LoginType)
				{
					loginType = enumLoginType.DatabasesAdministration;
				}
				else
				{
					loginType = enumLoginType.WorkgroupAdministration;
				}
				m_AuthType = dlg.AuthenticationType;

				BLEItemDataLinksGroup selWorkgroup = dlg.GetSelectedWorkgroup();
				m_Product = product;
				m_Component = component;
				
				BLEItemDataLink productLink = null;
				if ( selWorkgroup!= null && ProductID.U2 != m_Product)
				{
					productLink = selWorkgroup.DataLinks.Find( getProductDataLinkName( m_Product) );
				}
        
				if ( productLink != null )
				{
					m_ConnectionString = productLink.ConnectionString;
					m_ODBCConnectionString = productLink.ODBCConnectionString;
					m_ODBCDSN = productLink.DsnName;
				}
				else
				{
					m_ConnectionString = null;
					m_ODBCConnectionString = null;
					m_ODBCDSN = null;
				}
			}
			else
			{
				m_User = null;
				m_WorkGroup = null;
				m_Site = null;
				m_ConnectionString = null;
				m_ODBCConnectionString = null;
				m_ODBCDSN = null;
			}
			dlg.Dispose();
			dlg = null;
			return m_IsLogged;
		}

		public string getWorkgroupXCSConnString( string workgroup)
		{
			BLEItemDataLinksGroup	wgroup = BLEItemDataLinksGroup.GetInstance( workgroup );
			return wgroup.XCSConnString;
		}
		/// <summary>
		/// Logoff
		/// </summary>
		public void DoLogoff()
		{
			m_loggedUser.Logoff();
			m_IsLogged = false;
			m_User = null;
			m_WorkGroup = null;
			m_Site = null;
			m_ConnectionString = null;
			m_ODBCConnectionString = null;
			m_ODBCDSN = null;
		}

		/// <summary>
		/// Get the connection String to destination Database 
		/// </summary>
		public string getADOConnectionString()
		{
			return m_ConnectionString;
		}

		/// <summary>
		/// Get the ODBC connection string to destination Database 
		/// </summary>
		public string getODBCConnectionString()
		{
			return m_ODBCConnectionString;
		}

		/// <summary>
		/// Get the ODBC DSN of destination Database 
		/// </summary>
		public string getODBCDSN()
		{
			return m_ODBCDSN;
		}

		public enumLoginType getLoginType()
		{
			return loginType;
		}
		/// <summary>
		/// Get the Site Name 
		/// </summary>
		public string getSiteName()
		{
			return m_Site;
		}
		/// <summary>
		/// Get the Workgroup Name
		/// </summary>
		public string getWorkGroupName()
		{
			return m_WorkGroup;
		}
		/// <summary>
		/// Get the user name
		/// </summary>
		public string getUserName()
		{
			return m_User;
		}

		/// <summary>
		/// Indique si l'utilisateur connecté a les droits pour la fonction passée en paramètre
		/// </summary>
		/// <param name="function">fonction passée en paramètre</param>
		/// <returns>vraie si l'utilisateur est autorisé</returns>
		public bool IsAllowedTo(int function)
		{
			if (!m_IsLogged)
				return false;
			return m_loggedUser.IsAllowedTo(function);
		}

		/// <summary>
		/// Get user info
		/// </summary>
		/// <returns>User info</returns>
		public string getCurrentUserXMLInfo()
		{
			if (!m_IsLogged)
				return "";
			return m_loggedUser.getUserXMLInfo(m_User);
		}

		/// <summary>
		/// Get a list of users with the profil profilName in the current workgroup
		/// </summary>
		/// <param name="profil">The profil name</param>
		/// <returns>The list of users as an XML string</returns>
		public string getUsersListXMLInfo(string profil)
		{
			if (!m_IsLogged)
				return "";
			return m_loggedUser.getUsersListXMLInfo(profil);
		}

		#region SelectWorkgroupUsers
		
		// affiche la fenÃªtre de sÃ©lection du workgroup
		public bool SelectWorkgroupUsers( string _workgroupSelected, bool _multiSelectionAllowed )
		{
			BLEDatabase	wdb;
            BLEItemDataLinksGroup[] workgroups;
			if (!m_IsLogged) 
			{
				return false;
			}

            wdb = BLEDatabase.GetInstance();
			try 
			{
                workgroups = wdb.GetProductDataLinksGroups(getProductDataLinkName(m_Product));
			}
			catch ( System.Runtime.InteropServices.COMException comException )
			{
				MessageBox.Show(comException.Message, "XDLO", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			// si aucun point d'accÃ©s trouvÃ© en base donc le fichier de configuration est obsolÃ©te
            if (workgroups.Length == 0)
			{
				return false;
			}

			string workgroupSelected = "";
			if (_workgroupSelected == null || _workgroupSelected.Length == 0)
				workgroupSelected = m_WorkGroup;
			else
				workgroupSelected = _workgroupSelected;

			dlgSelectWorkgroupUsers	dlg = new dlgSelectWorkgroupUsers();
			dlg.Initialize( workgroups, workgroupSelected, _multiSelectionAllowed );
			if ( dlg.ShowDialog() == DialogResult.OK ) 
			{
				m_SelectedWorkgroup = dlg.SelectedWorkgroup;
				m_SelectedUsers = dlg.SelectedUsers;
				dlg.Dispose();
				return true;
			}
			dlg.Dispose();
			return false;
		}
		
		public bool SelectWorkgroupUsers( string _workgroup )
		{
			return SelectWorkgroupUsers( _workgroup, false );
		}
		#endregion

		public string SelectedWorkgroup { get {	return m_SelectedWorkgroup;	} }
		public string SelectedUsers { get { return m_SelectedUsers;	} }

		public IApplicationAudit ApplicationAudit { get{ return m_audit; } }

		public bool IsLogged { get{ return m_IsLogged; } }
		public bool EnableSite { get { return m_bSite; } set { m_bSite = value; } }
		public ProductID Product { get { return m_Product; } }
		public string getProductName(ProductID product)
		{
			string strProduct = "";
			switch (product)
			{
				case ProductID.XCS :
					strProduct = m_ResourceManager.GetString("titleXCS");
					break;
				case ProductID.XBE :
					strProduct = m_ResourceManager.GetString("titleXBE");
					break;
				case ProductID.XBESign :
					strProduct = m_ResourceManager.GetString("titleXBESign");
					break;
				case ProductID.U2 :
					strProduct = m_ResourceManager.GetString("titleU2");
					break;
				case ProductID.U2Com :
					strProduct = m_ResourceManager.GetString("titleU2Com");
					break;
				case ProductID.U2Sign :
					strProduct = m_ResourceManager.GetString("titleU2Sign");
					break;
			}
			return strProduct;
		}

		private string getProductSageIDClientId(ProductID product)
		{
			return UMAPILib.SageIDSecurity.SageIDFCSClientID;
		}

		public string getProductDataLinkName(ProductID product)
		{
			string strProduct = "";
			switch (product)
			{
				case ProductID.XCS:
					strProduct = "CS";
					break;
				case ProductID.XBE:
					strProduct = "P5";
					break;
				case ProductID.XBESign:
					strProduct = "PDS";
					break;
				case ProductID.U2:
					strProduct = "U2";
					break;
				case ProductID.U2Sign:
					strProduct = "PDS";
					break;
				case ProductID.U2Com:
					strProduct = "BCP";
					break;
			}
			return strProduct;
		}

		public UmapiEnums.UmapiUserAuthenticationType AuthenticationType { get{ return m_AuthType;	} }

		public LanguageID getLanguageID(string _lang) 
		{
			_lang = _lang.ToLower();
			LanguageID langID = LanguageID.English;
			switch (_lang)
			{
				case "09" : langID = LanguageID.English; break;
				case "0c" : langID = LanguageID.French; break;
				case "07" : langID = LanguageID.German; break;
				case "0a" : langID = LanguageID.Spanish; break;
				case "10" : langID = LanguageID.Italian; break;
				case "16" : langID = LanguageID.Portuguese; break;
				case "05" : langID = LanguageID.Polish; break;
				case "06" : langID = LanguageID.Catalan; break;
			}

			return langID;
		}

		public IUMAPIUser User	{ get{ return m_loggedUser.User; }	}

		/// <summary>
		/// Product Name getter/setter
		/// </summary>
		public string ProductNameText
		{
			get 
			{ 
				if (m_ProductName != null) 
					return m_ProductName; 
				return "";
			}
			set	
			{ 
				if (value != null && value.Length == 0) 
					value = null;
				m_ProductName = value;
			}
		}
	}
}
