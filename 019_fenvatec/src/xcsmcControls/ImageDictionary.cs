/*
 * Maps administrative action names to icons in one shared ImageList. A single instance is built by
 * CreateInstance. It holds a table from action key to an image index stored as a string. The
 * indexer turns a key into an Image, and GetImageIndex turns it into an int. Many actions share
 * one index, so, for example, every add action shows the same icon. CreateInstance must run before
 * GetInstance is used, because GetInstance returns whatever was stored, null included.
 */
using System.Collections;

using MibeVio.Types;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace fenvatec.xcsmcControls
{
    public class ImageDictionary : DictionaryBase
    {
        /// <summary>
        /// Image indices into the ImageList passed to the constructor. They are kept as strings,
        /// and each lookup parses them with Convert.ToInt32.
        /// </summary>
        private const String cAdd = "0";
        private const String cModify = "1";
        private const String cDelete = "2";
        private const String cActionFMTAPIExecuteWorkVisualization = "3";
        private const String cActionUMAPIUpdatePermissions = "4";
        private const String cActionFMTAPIExecuteWork = "5";
        private const String cActionFMTAPIExecuteWorkPrint = "6";
        private const String cBLEViewHome ="7";
        private const String cWizard = "8";
        private const String cCheck = "9";
        private const String cRefresh = "10";

        /// <summary>
        /// Shared ImageList that the indices point into. The first CreateInstance call sets it
        /// once.
        /// </summary>
        private ImageList imageList;
        
        private static ImageDictionary instance;

        /// <summary>
        /// Only the first call builds the instance. Later calls return that instance and ignore
        /// their imageList argument, so the first list passed stays in use for as long as the
        /// static field lives.
        /// </summary>
        public static ImageDictionary CreateInstance( ImageList imageList ) 
        {
            if ( instance == null )
            {
                instance = new ImageDictionary( imageList );
            }
            return instance;
        }

        /// <summary>
        /// Returns null until CreateInstance has been called, so CreateInstance must run first.
        /// </summary>
        public static ImageDictionary GetInstance()
        {
            return instance;
        }

        private ImageDictionary( ImageList imageList )
        {
            this.imageList = imageList;

            // Keys are matched case-sensitively and must be unique. Dictionary.Add on the
            // underlying Hashtable throws ArgumentException on a repeated key, so a duplicate
            // entry here would make the constructor fail.
            Dictionary.Add( "MibeVio.HOME.BLEViewHome", cBLEViewHome );
            #region  FMTAPI actions    /*FMTAPI actions*/

            Dictionary.Add( "FMTAPIAddProduct", cAdd );
            Dictionary.Add( "FMTAPIUpdateProduct", cModify );
            Dictionary.Add( "FMTAPIDeleteProduct", cDelete );

            Dictionary.Add( "FMTAPIAddProject", cAdd);
            Dictionary.Add( "FMTAPIAddFamily", cAdd );
            Dictionary.Add( "FMTAPIDeleteFamily", cDelete );
            Dictionary.Add( "FMTAPIUpdateFamily", cModify );

            Dictionary.Add( "FMTAPIAddWork", cAdd );
            Dictionary.Add( "FMTAPIDeleteProject", cDelete );
            Dictionary.Add( "FMTAPIUpdateProject", cModify );

            Dictionary.Add( "FMTAPIUpdateClintSetting", cModify );
            Dictionary.Add( "FMTAPIUpdateDTSSetting", cModify );
            Dictionary.Add( "FMTAPIUpdateSetting", cModify );

            Dictionary.Add( "FMTAPIDeleteWork", cDelete );
            Dictionary.Add( "FMTAPIUpdateWork", cModify );

            // Both the visualization and remittance slip actions use the visualization index.
            // Print has an index of its own, and the remaining execute actions share
            // cActionFMTAPIExecuteWork.
            Dictionary.Add( "FMTAPIExecuteWorkVisualization", cActionFMTAPIExecuteWorkVisualization );
            Dictionary.Add( "FMTAPIExecuteWorkRemittanceSlip", cActionFMTAPIExecuteWorkVisualization );

            Dictionary.Add( "FMTAPIExecuteWorkBcpGenCerg", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkBfiMQ", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkDelRejet", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkDelSigne", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkPayment", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkPrepa", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkUpdateFile", cActionFMTAPIExecuteWork );
            Dictionary.Add( "FMTAPIExecuteWorkPrint", cActionFMTAPIExecuteWorkPrint );
            Dictionary.Add( "FMTAPIExecuteWorkConversion", cActionFMTAPIExecuteWork );

            #endregion  #region

            #region UMAPI actions

            Dictionary.Add("UMAPIAddUser", cAdd);

            Dictionary.Add("UMAPIDeleteProfile", cDelete);
            Dictionary.Add("UMAPIDeleteSite", cDelete);

            Dictionary.Add("UMAPIUpdateProfile", cModify);
            Dictionary.Add("UMAPIUpdateSite", cModify);
            Dictionary.Add("UMAPIValidateSite", cModify);
            Dictionary.Add("UMAPIValidateProfile", cModify);

            Dictionary.Add("UMAPIUpdatePermissions", cActionUMAPIUpdatePermissions);
            Dictionary.Add("UMAPICopyProfilePermissions", cActionUMAPIUpdatePermissions);

            Dictionary.Add("UMAPIAddProfile", cAdd);
            Dictionary.Add("UMAPIAddSite", cAdd);

            
            Dictionary.Add("UMAPISyncProfilesNTGroups", cRefresh);
            Dictionary.Add("UMAPISyncSitesNTGroups", cRefresh);

            Dictionary.Add("UMAPIDeleteUser", cDelete);
            Dictionary.Add("UMAPIUpdateUser", cModify);
            Dictionary.Add("UMAPIReinitTwofactorauthUser", cModify);
            Dictionary.Add("UMAPIChangePassword", cModify);

            #endregion

            #region Fentelin actions    /* Fentelin actions */
            Dictionary.Add("FentelinAddTable", cAdd );
            Dictionary.Add("FentelinAddColumn", cAdd);

            Dictionary.Add("FentelinDeleteColumn", cDelete);
            Dictionary.Add("FentelinDeleteTable", cDelete);

            Dictionary.Add("FentelinUpdateTable", cModify);

            Dictionary.Add("FentelinAddMapping", cAdd );

            Dictionary.Add("FentelinDeleteMapping", cDelete );

            Dictionary.Add("FentelinUpdateMapping", cModify);
            #endregion #region 

            #region Environment actions    /* Environment actions */
            Dictionary.Add("EnvironmentAddLicense", cAdd);

            Dictionary.Add("EnvironmentDeleteLicense", cDelete);

            Dictionary.Add("EnvironmentUpdateLicense", cModify);
            #endregion #region

            #region Database actions    /* Database actions */
            Dictionary.Add("WorkgroupCreation", cAdd);

            Dictionary.Add("DatabaseDeleteDataLinksGroup", cDelete );
            Dictionary.Add("DatabaseDeleteNTAccount", cDelete);
            // Creating a database uses the wizard index, unlike the other create actions here,
            // which use cAdd.
            Dictionary.Add("DatabaseCreateDatabase", cWizard);

            Dictionary.Add("AddDatabase", cAdd );
            Dictionary.Add("DatabaseDeleteDataLink", cDelete );
            Dictionary.Add("AddUser", cAdd);

            Dictionary.Add("DatabaseUpdateDataLink", cModify );

            Dictionary.Add("DatabaseDeleteDBAccount", cDelete);
            Dictionary.Add("DatabaseAddDBAccount", cAdd);
            Dictionary.Add("DatabaseUpdateDBAccount", cModify);

            Dictionary.Add("DatabaseDeleteReference", cDelete);




            #endregion  Database actions

            #region Global System
            Dictionary.Add("CheckDatabases", cCheck);
            Dictionary.Add("CheckDatabase", cCheck );

            #endregion
        }

        /// <summary>
        /// Returns null for an unknown action. For a known action, the stored string is parsed and
        /// used as an index into the ImageList. For example, FMTAPIDeleteWork maps to "2", which
        /// gives imageList.Images[2]. An index past the end of the list makes the ImageList indexer
        /// throw.
        /// </summary>
        public Image this[ String action ]
        {
            get
            {
                Image image = null;
                if (Dictionary.Contains(action))
                {
                    String index = (String)Dictionary[action];
                    image = imageList.Images[Convert.ToInt32( index ) ];
                }
                return image;
            }
        }

        /// <summary>
        /// Returns 0 both for an unknown action and for a stored index that cannot be parsed. This
        /// is the same value that cAdd maps to, so the result alone cannot tell a missing entry
        /// from an add action.
        /// </summary>
        public int GetImageIndex(String action)
        {
            int index;
            if (Dictionary.Contains(action))
            {
                String strIndex = (String)Dictionary[action];
                // Every value stored by the constructor is one of the numeric constants above, so
                // this catch only matters if a non-numeric value is added to the table.
                try
                {
                    index = Convert.ToInt32(strIndex);
                }
                catch (Exception e)
                {
                    index = 0;
                }
            }
            else
            {
                return 0;
            }

            return index;
        }
    }
}
