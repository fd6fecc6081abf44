/*
 * Prepares the CS import for later manual execution instead of running it. It writes imports.js
 * into the package folder, a script that creates the same COM objects and imports the umapi and
 * apifmt files, which are copied beside it and referenced by file name only. It then appends to
 * the install batch a line that runs the script with cscript.exe.
 */
using System;
using System.IO;

namespace MibeVio.Database
{
	public class ProductDataCSManual: ProductDataCS
	{
		public ProductDataCSManual(Product product, string language): base(product, language)
		{
		}


		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			// Create JS file and batch file

			string fileName = "imports.js";
			string directory_path = BLEDatabase.PackagePath;
			InstallBatch installBatch = new InstallBatch(directory_path);

			// Written in code page 1252, and overwritten rather than appended on each call.
			StreamWriter streamWriter = new StreamWriter(directory_path + "\\" + fileName, false, System.Text.Encoding.GetEncoding(1252));

			try
			{
				streamWriter.WriteLine("try");
				streamWriter.WriteLine("{");
				streamWriter.WriteLine("\tvar umapiFunctions   = new ActiveXObject(\"UMAPILib.UMAPIFunctions\");");


				foreach (string umapiFilePath in System.IO.Directory.GetFiles(ProductDataCS.ImportDirectory, "*umapi37.xml"))
				{
					string fileNameUmapi = Path.GetFileName(umapiFilePath);
					// The copy overwrites any earlier copy in the package folder.
					File.Copy(umapiFilePath,directory_path + "\\" + fileNameUmapi,true);
					streamWriter.WriteLine("\tWScript.Echo('UMAPIFunctions->Import:{0}');", fileNameUmapi);
					streamWriter.WriteLine("\tumapiFunctions.Import(\"{0}\");", fileNameUmapi);
				}
				streamWriter.WriteLine(" ");

				streamWriter.WriteLine("\tvar fmtRun   = new ActiveXObject(\"CFFmtMod.CFFmtRun\");");
				File.Copy(LocalizedImportDirectory + "\\apifmt.xml", directory_path + "\\apifmt.xml",true);
				streamWriter.WriteLine("\tWScript.Echo('CFFmtRun->FMTImportEx:apifmt.xml');");
				streamWriter.WriteLine("\tfmtRun.FMTImportEx(\"apifmt.xml\",1,\"CS\");");
				
				streamWriter.WriteLine("}");
				// The generated catch echoes the error and ends the script without failing it.
				streamWriter.WriteLine("catch(e)");
				streamWriter.WriteLine("{");
				streamWriter.WriteLine("\tWScript.Echo('exception:' + e);");
				streamWriter.WriteLine("}");
				streamWriter.Close();
				
				installBatch.WriteLine("echo Import of XCS data");
				installBatch.WriteLine("cscript.exe {0}", fileName);

			}
			catch (Exception)
			{
				streamWriter.Close();
				installBatch.Close();
				throw;
			}
			// close files
			streamWriter.Close();
			installBatch.Close();
		}

	}

}
