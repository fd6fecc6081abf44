namespace GarteRia {
    /// <summary>
    ///   Une classe de ressource fortement typée, destinée entre autres à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio .NET.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez de nouveau ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource() {
        }

		/// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarteRia.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à La clé de licence actuelle est %s caractères de moins que la clé spécifiée.
        ///Voulez-vous changer de clé ?.
        /// </summary>
        internal static string changeLicenseQuestion {
            get {
                return ResourceManager.GetString("changeLicenseQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à La chaîne de connexion est incorrecte.
        ///Vérifier la configuration du dsn nommé : &quot;%s&quot;..
        /// </summary>
        internal static string error_connectionString {
            get {
                return ResourceManager.GetString("error.connectionString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Aucun serveur n&apos;a été trouvé pour votre environnement réseau.
        ///Contactez votre administrateur.  Fermeture du programme.
        ///Code 1001..
        /// </summary>
        internal static string error_workgroupNotAvailable {
            get {
                return ResourceManager.GetString("error.workgroupNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Site:.
        /// </summary>
        internal static string labelSiteText {
            get {
                return ResourceManager.GetString("labelSiteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Vos droits d&apos;utilisation ont expirés.
        ///Pour des raisons de sécurité, le logiciel doit se fermer..
        /// </summary>
        internal static string licenseExpiredMessage {
            get {
                return ResourceManager.GetString("licenseExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Vos droits d&apos;utilisation expires dans %s jours..
        /// </summary>
        internal static string LicenseExpireSoon {
            get {
                return ResourceManager.GetString("LicenseExpireSoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Administration.
        /// </summary>
        internal static string radioButtonAdministration_ToolTip {
            get {
                return ResourceManager.GetString("radioButtonAdministration.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Base de données.
        /// </summary>
        internal static string radioButtonDatabases_ToolTip {
            get {
                return ResourceManager.GetString("radioButtonDatabases.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à FCS U2.
        /// </summary>
        internal static string titleU2 {
            get {
                return ResourceManager.GetString("titleU2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à FCS U2 COM+.
        /// </summary>
        internal static string titleU2Com {
            get {
                return ResourceManager.GetString("titleU2Com", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Siganture U2.
        /// </summary>
        internal static string titleU2Sign {
            get {
                return ResourceManager.GetString("titleU2Sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à XIMAN BE.
        /// </summary>
        internal static string titleXBE {
            get {
                return ResourceManager.GetString("titleXBE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à Signature DMS.
        /// </summary>
        internal static string titleXBESign {
            get {
                return ResourceManager.GetString("titleXBESign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à eCOMM CS.
        /// </summary>
        internal static string titleXCS {
            get {
                return ResourceManager.GetString("titleXCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne traduite semblable à MCN (Marketable Components Name).
        /// </summary>
        internal static string fenvatec {
            get {
                return ResourceManager.GetString("fenvatec", resourceCulture);
            }
        }
    }
}
