/*
 * Imports the CS data directly through COM components in three fixed steps. It first imports every
 * *umapi37.xml file in the shared import folder, then apifmt.xml and fentelin.xml from the
 * language subfolder. Each step sends a progress message first. A missing folder raises
 * FileNotFoundException carrying the message key and the folder. Any exception is written to the
 * history with its source and rethrown unchanged.
 */
using System;
using System.IO;
using UMAPILib;
using CFFMTMODLib;
using MibeVio.Fentelin;

namespace MibeVio.Database
{
	public class ProductDataCS: ProductData
	{
		public ProductDataCS(Product product, string language): base(product, language)
		{
		}

		public static string  ImportDirectory
		{
			get
			{
				// Built by appending "import" directly to DBMSPath; no separator is added here.
				return BLEDatabase.DBMSPath + "import";
			}
		}

		protected string LocalizedImportDirectory
		{
			get
			{
				return ImportDirectory + "\\" + language;
			}
		}

		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			try
			{
				// IMPORT UMAPI37.XML

				if (!Directory.Exists(ImportDirectory))
					throw new FileNotFoundException("import.umapi", ImportDirectory);

				SendMessage("message.import.umapi");

				UMAPIFunctions umapiFunctions   = new UMAPIFunctions();
                foreach (string umapiFile in Directory.GetFiles(ImportDirectory, "*umapi37.xml"))
						umapiFunctions.Import(umapiFile);

				// IMPORT APIFMT.XML

				if (!Directory.Exists(LocalizedImportDirectory))
					throw new FileNotFoundException("import.fmtapi", LocalizedImportDirectory);

				SendMessage("message.import.fmtapi");

				CFFmtRunClass fmtRun   = new CFFmtRunClass();
				// Imported under the CS product name.
				fmtRun.FMTImportEx(LocalizedImportDirectory + "\\apifmt.xml", 1, Product.FCS_NAME);

				// IMPORT FENTELIN.XML

				SendMessage("message.import.fentelin");
				BLEFentelin.GetInstance().Import(LocalizedImportDirectory + "\\fentelin.xml");
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				BLEDatabase.history.ErrorFormat(e, "Exception source:{0} message='{1}' in {2}->Import", e.Source, e.Message, GetType().Name);
				throw;
			}
			catch (Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "Exception source:{0} message='{1}' in {2}->Import", e.Source, e.Message, GetType().Name);
				throw;
			}
		}
	}

}
