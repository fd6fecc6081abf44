/*
 * Imports U2 product data by running the UMAPI importer over one fixed data file in the DBMS
 * import folder. Any failure is logged to the shared history and then rethrown.
 */
using System;
using System.IO;
using MibeVio.Types;
using log4net;
namespace MibeVio.Database
{
	public class ProductDataU2 : ProductData
	{
		public ProductDataU2(Product product, string language) : base(product, language) {}

		/// <summary>
		/// Appends "import" directly to DBMSPath, so the registry value must end with a separator;
		/// a null DBMSPath gives just "import".
		/// </summary>
		public static string ImportDirectory { get { return BLEDatabase.DBMSPath + "import"; } }

		protected string LocalizedImportDirectory {	get { return ImportDirectory + "\\" + language; } }

		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			try
			{
				SendMessage("message.import.umapi");

				UMAPILib.UMAPIFunctions	importer = new UMAPILib.UMAPIFunctions();
				string[] filenames = Directory.GetFiles(ImportDirectory, "UN2_umapi37.xml");
				if(filenames.Length != 0)
					foreach(string fileName in filenames)
						importer.Import(fileName);
			}
			catch(System.Runtime.InteropServices.COMException ce)
			{
				BLEDatabase.history.ErrorFormat(ce, "Exception source:{0} message='{1}' in {2}->Import", ce.Source, ce.Message, GetType().Name);
				// A bare throw keeps the original stack trace for the caller.
				throw;
			}
			catch(Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "Exception source:{0} message='{1}' in {2}->Import", e.Source, e.Message, GetType().Name);
				throw;
			}
		}
	}
}
