/*
 * Manual variant of the script import. Each script is prepared by the interpreter but not
 * executed, and the prepared file is added to the install batch under its file name for later
 * execution. The batch is closed even when preparing a script throws.
 */
using System.IO;

namespace MibeVio.Database
{
	public class ProductDataScriptManual: ProductDataScript
	{
		public ProductDataScriptManual(Product product, string language, ScriptData[] scripts):base(product, language, scripts)
		{
		}

		public override void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction)
		{
			InstallBatch    installBatch = new InstallBatch(BLEDatabase.PackagePath);

			// sequence of updates
			ScriptInterpreter scriptInterpreter = databaseFactory.GetScriptInterpreter
				(databaseProperties,
				databaseProperties.DBO,
				typeof(ScriptData));
			
			try
			{
				foreach (ScriptData script in scripts)
				{
					Script prepared = scriptInterpreter.Prepare(script, null, databaseProperties, databaseProperties.DBO, transaction);

					installBatch.AddScript(scriptInterpreter, Path.GetFileName(prepared.Path), prepared.Path, databaseProperties, databaseProperties.DBO);
				}
			}
			finally
			{
				installBatch.Close();
			}
		}
	}
}
