/*
 * Defers the U2 import instead of running it here. Writes a JScript file into the package folder
 * that calls the UMAPI importer and the format importer. Copies their input files beside the
 * script so it can name them without a path. Adds a batch step that runs the script with cscript.
 */
using System;
using System.IO;
using MibeVio.Types;
using log4net;
namespace MibeVio.Database
{
	public class ProductDataU2Manual : ProductDataU2
	{
		public ProductDataU2Manual(Product product, string language): base(product, language) {}

		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			string scriptFile		= @"imports.js";
			string packagePath		= BLEDatabase.PackagePath;
			InstallBatch batch		= new InstallBatch(packagePath);
			// Overwrites any earlier script, encoded in Windows code page 1252.
			StreamWriter sw			= new StreamWriter(packagePath + "\\" + scriptFile, false, System.Text.Encoding.GetEncoding(1252));
 			try
			{
				sw.WriteLine("try");
				sw.WriteLine("{");
				sw.WriteLine("\tvar umapiFunctions   = new ActiveXObject(\"UMAPILib.UMAPIFunctions\");");

				string[]  filePaths = Directory.GetFiles(ProductDataU2.ImportDirectory, "UN2_umapi37.xml");
				foreach(string filePath in filePaths)
				{
					string file	= Path.GetFileName(filePath);
					File.Copy(filePath, packagePath + "\\" + file, true);

					// Single quotes are escaped because this echo text sits inside a single-quoted
					// script string.
					sw.WriteLine("\tWScript.Echo('UMAPIFunctions->Import:{0}');", file.Replace("'", "\\'"));
					sw.WriteLine("\tumapiFunctions.Import(\"{0}\");", file);

				}
				sw.WriteLine(" ");
				sw.WriteLine("\tvar fmtRun   = new ActiveXObject(\"CFFmtMod.CFFmtRun\");");

				// The localized apifmt.xml must exist; if it is missing, this copy throws and the
				// batch step below is never written.
				File.Copy(LocalizedImportDirectory + "\\apifmt.xml", packagePath + "\\apifmt.xml", true);

				sw.WriteLine("\tWScript.Echo('CFFmtRun->FMTImportEx:apifmt.xml');");
				sw.WriteLine("\tfmtRun.FMTImportEx(\"apifmt.xml\",1,\"CS\");");

				sw.WriteLine("}");
				// The generated script catches its own errors and only prints them, so the batch
				// run continues after a failed import.
				sw.WriteLine("catch(e)");
				sw.WriteLine("{");
				sw.WriteLine("\tWScript.Echo('exception:' + e);");
				sw.WriteLine("}");
				sw.Close();

				// These lines run only after the script is closed, so the batch never points at a
				// half-written script.
				batch.WriteLine("echo Import of XCS data");
				batch.WriteLine("cscript.exe {0}", scriptFile);
			} 
			finally
			{
				sw.Close();
				batch.Close();
			}
		}
	}
}
