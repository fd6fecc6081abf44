/*
 * Keeps the one signed-in user of the process in a lazily created singleton that wraps a
 * UMAPIUser. Login signs in through the user-management service, logging off any previous user
 * first. It then applies the user's language to the thread's UI culture and raises
 * CultureInfoChanged and LoginChanged so the interface can follow. Permission checks read
 * UMAPIPermissionAttribute and XDLOPermissionAttribute from a view's or action's member, asking
 * the service or a remote COM object. Assigning DataLinksGroup raises WorkgroupChanged and signs
 * in again when the group name differs, and raises WorkgroupNameChanged otherwise.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

using MibeVio.Database;
using MibeVio.Types;
using MibeVio.UMAPI;
using UMAPILib;

using remoteclient;

namespace GarteRia
{
	public class LoggedUser
	{
		/// <summary>
		/// Unlike the dialog, this does not go through Log.GetLogger, so it does not start the file
		/// setup itself.
		/// </summary>
		private static readonly log4net.ILog log =
			log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The constructor calls it once with both reserved arguments at zero and treats any
		/// positive result as administrator.
		/// </summary>
		[DllImport("advpack.dll")]
		public static extern int IsNTAdmin(ref long dwReserved, ref long pdwReserved);

		private UMAPIUser user;
		private string login;
		private string cultureInfoName;
		/// <summary>
		/// Maps the service's two-character language keys to two-letter culture names; GetCulture
		/// and GetLang read it in opposite directions.
		/// </summary>
		private Hashtable cultures;

		/// <summary>
		/// Set by the DataLinksGroup accessors; its name goes out with login events.
		/// </summary>
		BLEItemDataLinksGroup dataLinksGroup;

		private bool isNTAdministrator;
		private enNTAccountStatus ntAccountStatus;

		public event LoginChangedHandler 
			LoginChanged;

		public event WorkgroupChangedHandler 
			WorkgroupChanged,
			WorkgroupNameChanged;

		public event CultureInfoChangedHandler 
			CultureInfoChanged;

		/// <summary>
		/// Retourne l'instance unique de la classe
		/// </summary>
		/// <returns>Instance de la classe</returns>
		public static LoggedUser GetInstance()
		{
			// Created on the first call; every later call returns the same object, so all callers
			// share login, workgroup and culture state.
			if (instance == null)
				instance = new LoggedUser();

			return instance;
		}

		private static LoggedUser instance = null;
		private string cszDefaultCurrentUICultureName = "en";

		/// <summary>
		/// Filled from the service user after each Login.
		/// </summary>
		private string twofactorauth = "0";
		private string websession = "";
		// product and component required for UMAPI Login.
		private string product = "";
		private string component = "";
		private string clientId = "";

		/// <summary>
		/// Constructeur
		/// </summary>
		private LoggedUser()
		{
			// Aligns the UI culture with the formatting culture, so cultureInfoName starts as its
			// two-letter name, e.g. "fr" on a French system.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			cultureInfoName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;


			user = new UMAPIUser();
			cultures = new Hashtable();
			cultures["09"] = cszDefaultCurrentUICultureName; // English
			cultures["0c"] = "fr"; // French
			cultures["0a"] = "es"; // Spanish
			cultures["07"] = "de"; // German
			cultures["10"] = "it"; // Italian
			cultures["16"] = "pt"; // Portuguese
			cultures["05"] = "pl"; // Polish
			cultures["06"] = "ca"; // Catalon

			long dwReserved = 0, pdwReserved = 0;
			int isAdmin = 0;
			// Sans advpack.dll (Mono), l'utilisateur n'est pas administrateur NT.
			try { isAdmin = IsNTAdmin(ref dwReserved, ref pdwReserved); } catch (DllNotFoundException) {}
			log.DebugFormat("IsNTAdmin ={0}", isAdmin);
			isNTAdministrator = (isAdmin > 0);
			log.InfoFormat("The logged user is {0}an administrator", isNTAdministrator ? "" : "not ");
		}

		/// <summary>
		/// UMAPI Authentication type property setter.
		/// </summary>
		/// <value>Authentication type</value>
		public UmapiEnums.UmapiUserAuthenticationType AuthenticationType
		{
			set 
			{
				if (user != null)
				{
					user.AuthenticationType = value; 
				}
			}
		}

		/// <summary>
		/// Trusted connection getter 
		/// </summary>
		/// <returns>True if Trusted connection property has been set</returns>
		public bool TrustedConnection
		{
			get
			{
				try
				{
					// Any exception from the service property reads as false.
					return (user != null) ? user.TrustedConnection : false;
				}
				catch {}
				return false;
			}
		}

		/// <summary>
		/// Two Factor Authentication option getter
		/// </summary>
		/// <returns>Option value</returns>
		public string TwoFactorAuth
		{
			get
			{
				return twofactorauth;
			}
		}

		/// <summary>
		/// Web Session option getter. Only valid after an success login.
		/// </summary>
		/// <returns>Option value</returns>
		public string WebSession
		{
			get
			{
				return websession;
			}
		}
	
		/// <summary>
		/// UMAPI SecurityLevel property getter.
		/// </summary>
		/// <value>UMAPI SecurityLevel</value>
		public UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel
		{
			get
			{
				return user.CountSecurityLevel;
			}
			set 
			{
				if (user != null)
				{
					user.CountSecurityLevel = value;
				}
			}
		}
		
		/// <summary>
		/// UMAPI UserName property getter.
		/// </summary>
		/// <value>UMAPI UserName</value>
		public string UserName
		{
			get
			{
				if (user != null)
				{
					return user.Code;
				}
				return "";
			}
		}
		
		/// <summary>
		/// Pays de la langue.
		/// </summary>
		/// <param name="lang">Langue ISO</param>
		/// <returns>Pays ISO</returns>
		public string GetCulture(string lang)
		{
			string culture = "";
			// Keys are lower case, so "0C" and "0c" both give "fr"; an unknown key such as "99"
			// falls back to the current cultureInfoName, not to English.
			lang = lang.ToLower();
			if (cultures.Contains(lang))
				culture = cultures[lang].ToString();			
			else
				culture = cultureInfoName;
			return culture;
		}
		
		/// <summary>
		/// Obtention de la langue de l'utilisateur
		/// </summary>
		/// <returns>Langue de l'utilisateur</returns>
		public string GetLang()
		{
			// Reverse lookup of the UI culture with case ignored: "de" gives "07", and a name
			// missing from the table gives "09".
			string lang = "09";
			foreach(DictionaryEntry de in cultures)
			{
				CaseInsensitiveComparer isEqual = new CaseInsensitiveComparer();
				int result = isEqual.Compare(de.Value, Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
				if (result == 0)
				{
					return de.Key.ToString();
				}
			}
			return lang;
		}
		
		public string Lang 
		{
			get 
			{
				if (user != null)
				{
					return user.Lang;
				}
				return "";
			}
			set 
			{
				// The setter never stores the key, and the getter always reads the service user's
				// language. The culture is switched and CultureInfoChanged raised only when the
				// mapped name differs, so setting "0C" while cultureInfoName is "fr" does nothing.
				string strLang = value;
				strLang = strLang.ToUpper();
				string strCultureInfoName = GetCulture(strLang);
				if(strCultureInfoName != cultureInfoName)
				{
					cultureInfoName = strCultureInfoName;
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureInfoName);
					CultureInfoChanged?.Invoke();
				}
			}
		}

		private string DataLinksGroupName
		{
			get
			{
				if (dataLinksGroup == null) return "";
				return dataLinksGroup.Name.ToString();
			}
		}

		public string Product
		{
			get { return product; }
			set { product = value; }
		}

		public string Component
		{
			get { return component; }
			set { component = value; }
		}

		public string ClientId
		{
			set { clientId = value; }
		}

		/// <summary>
		/// Connexion de l'utilisateur à l'applications
		/// </summary>
		/// <param name="user">Login</param>
		/// <param name="password">Mot de passe</param>
		/// <param name="isSageID">Connexion SageID sans avoir à passer par le login ou non</param>
		public void Login(string user, string password, bool isSageID = false)
		{
			// An earlier non-empty login is logged off first, so each sign-in starts from a
			// logged-off state.
			if (login!=null && login.Length>0)	// il y a déjà eu une connexion : il faut se déconnecter d'abord
				Logoff();

			if (!isSageID)
			{
				// Product and Component are sent on both paths and ClientId only on the second, so
				// they are set before Login is called.
				this.user.LoginEx3(user, password, true, this.product, this.component);
			}
			else
			{
				this.user.LoginSageIDNative(clientId, user, product, component);
			}

			login = this.user.Code;
			// This may switch the UI culture and raise CultureInfoChanged before LoginChanged
			// below.
			this.Lang = this.user.Lang;

			twofactorauth = this.user.m_TwoFactorAuth;
			websession = this.user.m_WebSession;

			// LoginChanged fires only when the service reported a non-blank language; the group
			// name is empty while no group is cached.
			if ((Lang.Trim().Length > 0) && (LoginChanged != null))
				LoginChanged(DataLinksGroupName, login);
		}

		/// <summary>
		/// Déconnexion de l'utilisateur de l'application
		/// </summary>
		public void Logoff()
		{
			try
			{
				// If the service call throws, login keeps its value and no event fires.
				user.Logoff2(this.product, this.component);
				login = "";
				if (LoginChanged != null)
					LoginChanged(DataLinksGroupName, login);
			}
			catch {}
		}

		public string getUserXMLInfo(string UserName)
		{
			if (user == null) return "";
			return user.getUserXMLInfo(UserName);
		}

		public string getUsersListXMLInfo(string profil)
		{
			if (user == null) return "";
			return user.getUsersListXMLInfo(profil);
		}

		/// <summary>
		/// Indique si l'utilisateur dispose d'une fonction
		/// </summary>
		/// <param name="function">Fonction à tester</param>
		/// <returns>Vrai si il la possède, faux sinon</returns>
		public bool IsAllowedTo(int function)
		{
			if (user == null) return false;
			return user.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)function);
		}
		
		/// <summary>
		/// Indique si l'utilisateur dispose d'un ses attributs permis
		/// </summary>
		/// <param name="memberInfo">Objet contenant les attributs</param>
		/// <returns>Indique si l'utilisateur est autorisé</returns>
		private bool IsAllowedTo(MemberInfo memberInfo)
		{
			// A member with no permission attribute is allowed. A failing UMAPIPermissionAttribute
			// ends the scan with false, while an XDLOPermissionAttribute replaces the result with
			// the account-status check and ends the scan when that check fails. So a passing UMAPI attribute followed by an XDLO one lets
			// the XDLO check decide. GetType().Equals matches exact types only, so subclasses of
			// these attributes are ignored.
			bool allowed = true;

			object[] attributes = memberInfo.GetCustomAttributes(false);
			if (attributes.Length > 0)
			{
				foreach (object attr in attributes)
				{
					if (attr.GetType().Equals(typeof(UMAPIPermissionAttribute)))
					{
						UMAPIPermissionAttribute uMAPIPermissionAttribute = (UMAPIPermissionAttribute)attr;
						allowed = IsAllowedTo(uMAPIPermissionAttribute.UmapiFunctionCode);
						if (!allowed) break;
					}
			
					if (attr.GetType().Equals(typeof(XDLOPermissionAttribute)))
					{
						allowed = (NTAccountStatus == enNTAccountStatus.clientIsRelatedToConfigurationLogin);
						if (!allowed) break;
					}
				}
			}

			return allowed;
		}
		
		/// <summary>
		/// Indique si l'utilisateur dispose de la vue permise
		/// </summary>
		/// <param name="view">Vue permise en paramètre</param>
		/// <returns>Indique si l'utilisateur est autorisé</returns>
		public bool IsAllowedTo(BLEView view)
		{
			return IsAllowedTo(view.MemberInfo);
		}

		/// <summary>
		/// Indique si l'utilisateur dispose d'une des vues du BLEItem
		/// </summary>
		/// <param name="ble">BLE pour lequel les vues doivent être testées</param>
		/// <returns>Tableau des vues autorisées : null si aucune</returns>
		public BLEView[] GetAllowedViews(IBLE ble)
		{
			ArrayList allowedViews = new ArrayList();
			foreach (BLEView view in ble.Views)
				if (IsAllowedTo(view))
					allowedViews.Add(view);

			BLEView[] views = null;
			if (allowedViews.Count > 0)
			{
				views = new BLEView[allowedViews.Count];
				allowedViews.CopyTo(views);
			}

			return views;			
		}

		/// <summary>
		/// Indique si l'utilisateur dispose de l'action permise
		/// </summary>
		/// <param name="action">Action permise en paramètre</param>
		/// <returns>Indique si l'utilisateur est autorisé à exécuter l'action</returns>
		public bool IsAllowedTo(BLEAction action)
		{
			return IsAllowedTo(action.MemberInfo);
		}

		/// <summary>
		/// Indique si l'utilisateur dispose de l'action permise
		/// </summary>
		/// <param name="action">Action permise en paramètre</param>
		/// <param name="Item">item permis en paramètre</param>
		/// <returns>Indique si l'utilisateur est autorisé pour l'action sur l'item</returns>
		public bool IsAllowedTo(BLEAction action, IBLEItem Item)
		{
			// Under user-defined security the service first reloads permissions from the item: a
			// profile item supplies its GrantStatusC and any other item the zero status. The
			// attribute check then runs against the reloaded permissions.
			if (user.CountSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.SECURITY_USER_DEFINED)
			{
				UmapiEnums.UmapiPermissionStatusEnum statusProfile = 0;
				if (Item.GetType().Equals(typeof(BLEItemUMAPIProfile)))
				{
					statusProfile = ((BLEItemUMAPIProfile)Item).GrantStatusC;
				}
				user.ReloadPermissionsFromItem(statusProfile);
			}
			return IsAllowedTo(action.MemberInfo);
		}

		/// <summary>
		/// UMPAPIuser accessor 
		/// </summary>
		/// <value>The UMAPIuser object</value>
		public IUMAPIUser User
		{
			get 
			{
				return user;
			}
		}

		/// <summary>
		/// BLEItemUMAPIProfiles accessor 
		/// </summary>
		/// <value>The BLEItemUMAPIProfiles description of the user</value>
		public BLEItemUMAPIProfiles Profiles
		{
			get 
			{
				if (user != null)
					return BLEItemUMAPIUser.GetInstance((UMAPIUser)user.Copy).Profiles;
				return null;
			}
		}

		/// <summary>
		/// Permissions reloading method
		/// </summary>
		public void ReloadPermissions()
		{
			if (user != null)
				user.ReloadPermissions();
		}

		/// <summary>
		/// Accesseur initialisé à vrai si l'utilisateur est administrateur
		/// </summary>
		/// <value>Booléen</value>
		public bool IsNTAdministrator
		{
			get
			{
				return isNTAdministrator;
			}
		}

		/// <summary>
		/// Accesseur sur le compte de l'utilisateur
		/// </summary>
		/// <value>Compte de l'utilisateur</value>
		public string NTAccount
		{
			get
			{
				string account;
				// A local account is named by its user alone: domain and machine "PC1" with user
				// "bob" give "BOB", and domain "CORP" gives "CORP\BOB".
				if (CaseInsensitiveComparer.Default.Compare(Environment.UserDomainName, Environment.MachineName) == 0)
				{
					account = Environment.UserName;
				}
				else
				{
					account = Environment.UserDomainName + @"\" + Environment.UserName;
				}
				return account.ToUpper();
			}
		}
	
		/// <summary>
		/// Accesseur du DataLinksGroup par défaut de l'utilisateur connecté
		/// </summary>
		/// <value>DataLinksGroup par défaut</value>
		public BLEItemDataLinksGroup DataLinksGroup
		{
			get
			{
				// Each read asks the database again and overwrites the cached group, replacing any
				// value set earlier.
				dataLinksGroup = BLEDatabase.GetInstance().DataLinksGroups.GetLoggedUserDataLinksGroup();
				return dataLinksGroup;
			}
			set
			{
				// A different name on an already cached group raises WorkgroupChanged; only when
				// that event has listeners does it log off and log in again with empty
				// credentials. A first assignment or the same name raises WorkgroupNameChanged
				// instead. value must not be null.
				if (dataLinksGroup != null)
					dataLinksGroup.Name.PropertyChanged -= new PropertyChangedHandler(this.Name_PropertyChanged);
				if ((dataLinksGroup != null) && (dataLinksGroup.Name != value.Name))
				{
					dataLinksGroup = value;
					if (WorkgroupChanged != null)
					{
						WorkgroupChanged((string)value.Name, login);
						Logoff();
						Login("", "");
					}
				}
				else
				{
					dataLinksGroup = value;
					if (WorkgroupNameChanged != null)
					{
						WorkgroupNameChanged((string)value.Name, login);
					}
				}
				// Later renames of the new group reach Name_PropertyChanged, which forwards them
				// as WorkgroupNameChanged.
				dataLinksGroup.Name.PropertyChanged -= new PropertyChangedHandler(this.Name_PropertyChanged);
				dataLinksGroup.Name.PropertyChanged +=new PropertyChangedHandler(this.Name_PropertyChanged);
			}
		}

		/// <summary>
		/// Propage la modification de nom vers l'interface
		/// </summary>
		///	<param name="item_property">Propriété ayant changé</param>
		private void Name_PropertyChanged(BLEItemProperty item_property)
		{
			if (WorkgroupNameChanged != null)
			{
				WorkgroupNameChanged(item_property.ToString(), login);
			}
		}

		public string UserDomain
		{
			get
			{
				return Environment.UserDomainName;
			}
		}

		public bool SOXCompliant 
		{
			get
			{
				return user.SOXCompliance;
			}
			set
			{
				user.SOXCompliance = value;
			}
		}

		public enNTAccountStatus NTAccountStatus
		{
			get
			{
				// The remote COM object is asked only while the status is valNotDefined. A
				// received value is cached, and a null remote object leaves the status undefined,
				// so the next read tries again.
				if (ntAccountStatus == enNTAccountStatus.valNotDefined)
				{
					DComXDLO dComXDLO = new CDComXDLOClass();
					IXDLOCOM xdlo = dComXDLO.GetRemoteXDLO();
					if (xdlo != null)
					{
						ntAccountStatus = xdlo.ClientNTAccountStatus;
					}
				}
				return ntAccountStatus;
			}
		}
	}
}
